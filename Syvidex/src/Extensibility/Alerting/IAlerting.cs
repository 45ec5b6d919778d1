/*
 * Sends an alert at a given level. The details argument is optional and defaults to null.
 */
namespace Syvidex.Extensibility.Alerting
{
	public interface IAlerting
	{
		void SendAlert(AlertLevel level, string message, string details = null);
	}
}
