/*
 * Service lifecycle: initialise with arguments, start, stop, uninitialise, and handle numeric
 * custom commands.
 */
namespace Syvidex.Services
{
	public interface IService
	{
		string ServiceName { get; }

		void Initialize(object[] args);
		void Uninitialize();

		void Start();
		void Stop();
		void CustomCommand(int command);
	}
}
