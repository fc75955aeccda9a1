using System;
using System.Globalization;
using FmUpdater;

namespace Example
{
    /// <summary>
    /// Uses the libraries as a host application would, against the stand-in server from stubs/.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var status = AppUpdater.CheckForUpdate(AppType.VideoConverter, new Version(5, 0, 2), CultureInfo.GetCultureInfo("en-US"));
            Console.WriteLine($"Update check: {status}, newest version {AppUpdater.UpdateInformation.AppVersion}");
        }
    }
}
