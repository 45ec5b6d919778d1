/*
 * Forwards each LogEvent to the Android log with the product name as the tag. Error, Warn and Info
 * map to the matching priority.
 */
using TorsaLin.DependencyServices;
using TorsaLin.Utils;
using Log = Android.Util.Log;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.Logger))]

namespace TorsaLin.Android.DependencyServices
{
    class Logger : ILogger
    {
        /// <summary>
        /// Implemented explicitly, so it can only be called through an ILogger reference.
        /// </summary>
        void ILogger.Log(LogEvent e)
        {
            switch (e.Level)
            {
                case LogLevel.Error:
                    Log.Error(ProductInformation.Product, e.Message);
                    break;
                case LogLevel.Warn:
                    Log.Warn(ProductInformation.Product, e.Message);
                    break;
                case LogLevel.Info:
                    Log.Info(ProductInformation.Product, e.Message);
                    break;
                // Any other level, including values not named here, is written at debug priority.
                default:
                    Log.Debug(ProductInformation.Product, e.Message);
                    break;
            }
        }
    }
}
