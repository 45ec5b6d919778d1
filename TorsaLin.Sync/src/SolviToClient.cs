/*
 * Talks to the remote data service for terminal setup, advertisement and brand images, and
 * push-notification tokens. Two factory methods build a DataServiceClient or BusinessClient from a
 * SolviToConfiguration, and every public method creates its own client, logs in, makes its
 * requests and disposes the client. Methods given a configuration turn a DataServiceException into
 * a plain Exception with localized text. The two image methods read the configuration from
 * Settings, catch every exception, log a warning and report success as a bool. Each client's
 * LoggedIn handler records in SolviToState whether the server reported a version mismatch.
 */
using SolviTo.Business.Filter;
using SolviTo.DataService;
using SolviTo.DataService.Models;
using SolviTo.DataService.Requests;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.DataService;
using TorsaLin.DependencyServices;
using TorsaLin.Helpers;
using TorsaLin.Utils;
using Log = TorsaLin.Utils.Log;
using Syvidex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorsaLin.Sync
{
    public static class SolviToClient
    {
        /// <summary>
        /// Plain copy of the fields of a downloaded terminal configuration. Inside SolviToClient
        /// this name hides the TorsaLin.TerminalConfiguration class, which is why that class is
        /// written with its full namespace when the advertisement group is read.
        /// </summary>
        public class TerminalConfiguration
        {
            public int ID { get; set; }
            public int ApplicationID { get; set; }
            public string Name { get; set; }
            public string ConfigData { get; set; }
            public DateTime Modified { get; set; }
        }

        /// <summary>
        /// Builds a data-service client with version checking turned off, warnings and errors sent
        /// to the log, and the server URI placed in ExtraInformation.Info3. Initialize receives the
        /// device ID from the platform's IDeviceInfo service and the app version; TerminalID may be
        /// null. The returned client is not yet logged in.
        /// </summary>
        private static DataServiceClient CreateDataServiceClient(SolviToConfiguration solviToConfiguration)
        {
            string uri = solviToConfiguration.Uri;
            string clientName = solviToConfiguration.ClientName;
            string clientPassword = solviToConfiguration.ClientPassword;
            string applicationCode = ProductInformation.ApplicationCode;
            int? terminalID = solviToConfiguration.TerminalID;

            var dsc = new DataServiceClient()
            {
                OnWarning = (s) => Log.Warn(s),
                OnError = (s) => Log.Error(s),
                DisableVersionCheck = true,
            };
            dsc.ExtraInformation.Info3 = uri;
            // The mismatch flag is written after every login, so DataServiceTooOld reflects the
            // most recent login of any client built by either factory.
            dsc.LoggedIn += (s, e) => SolviToState.Instance.DataServiceTooOld = (s as BaseClient).IsVersionMismatch;
            dsc.Initialize(uri, clientName, clientPassword, applicationCode, DependencyService.Get<IDeviceInfo>().DeviceID, Application.Options.Version, terminalID);
            return dsc;
        }

        /// <summary>
        /// Same setup as the data-service client, but for the business client and without the Info3
        /// entry; UpdateAdvertisementImages uses it to list and fetch images.
        /// </summary>
        private static SolviTo.DataService.BusinessClient CreateBusinessClient(SolviToConfiguration solviToConfiguration)
        {
            string uri = solviToConfiguration.Uri;
            string clientName = solviToConfiguration.ClientName;
            string clientPassword = solviToConfiguration.ClientPassword;
            string applicationCode = ProductInformation.ApplicationCode;
            int? terminalID = solviToConfiguration.TerminalID;

            var bsc = new SolviTo.DataService.BusinessClient()
            {
                OnWarning = (s) => Log.Warn(s),
                OnError = (s) => Log.Error(s),
                DisableVersionCheck = true,
            };
            bsc.LoggedIn += (s, e) => SolviToState.Instance.DataServiceTooOld = (s as BaseClient).IsVersionMismatch;
            bsc.Initialize(uri, clientName, clientPassword, applicationCode, DependencyService.Get<IDeviceInfo>().DeviceID, Application.Options.Version, terminalID);
            return bsc;
        }

        /// <summary>
        /// Reports the logging-in status, waits five seconds, then returns the bool from Login
        /// called with no arguments. A DataServiceException becomes an Exception whose message is
        /// the localized text for a key built from its exception code.
        /// </summary>
        public static async Task<bool> TestCommunication(SolviToConfiguration solviToConfiguration, Action<string> statusAction)
        {
            using (var dsc = CreateDataServiceClient(solviToConfiguration))
            {
                try
                {
                    statusAction?.Invoke(L10N.GetText("Text.Logging in"));
                    await Task.Delay(5000);
                    return await dsc.Login();
                }
                catch (DataServiceException e)
                {
                    throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + e.ExceptionCode.ToString()));
                }
            }
        }

        public static async Task<TerminalConfiguration> GetTerminalConfiguration(SolviToConfiguration solviToConfiguration, Action<string> statusAction)
        {
            using (var dsc = CreateDataServiceClient(solviToConfiguration))
            {
                try
                {
                    statusAction?.Invoke(L10N.GetText("Text.Logging in"));
                    // Credentials and ExternalUser log in with user name and password; any other
                    // mode logs in by UserID. GetMe and both token methods make the same choice.
                    if (solviToConfiguration.UserMode == UserMode.Credentials)
                        await dsc.LoginUser(solviToConfiguration.UserName, solviToConfiguration.UserPassword);
                    else if (solviToConfiguration.UserMode == UserMode.ExternalUser)
                        await dsc.LoginExternalUser(solviToConfiguration.UserName, solviToConfiguration.UserPassword);
                    else
                        await dsc.Login(solviToConfiguration.UserID);
                    statusAction?.Invoke(L10N.GetText("Text.Downloading configuration"));
                    var response = await dsc.TerminalConfigGet(ProductInformation.ApplicationID);
                    // Any status other than Success returns null instead of throwing; only a
                    // DataServiceException is converted to a localized error.
                    if (response.StatusCode == ResponseStatusCode.Success)
                    {
                        return new TerminalConfiguration()
                        {
                            ID = response.Content.ID,
                            Name = response.Content.Name,
                            ApplicationID = response.Content.ApplicationID,
                            ConfigData = response.Content.ConfigData,
                            Modified = response.Content.Modified
                        };
                    }
                    return null;
                }
                catch (DataServiceException e)
                {
                    throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + e.ExceptionCode.ToString()));
                }
            }
        }

        public static async Task<bool> UpdateAdvertisementImages()
        {
            try
            {
                // Returns false for any configuration that is not a SolviToConfiguration,
                // including null.
                if (!(Settings.AppConfiguration is SolviToConfiguration solviToConfiguration))
                    return false;

                using (var bsc = CreateBusinessClient(solviToConfiguration))
                {
                    await bsc.Login();
                    var imageInfos = await bsc.GetImageList(new ImageListFilter() {
                        GroupID = TorsaLin.TerminalConfiguration.System.GetInteger("AdvertisementImageGroup", 0)
                    });

                    // Replaces the local list with the server list sorted by name. The loop below
                    // works from what BusinessLayer returns, not from the server response.
                    BusinessLayer.Replace(imageInfos.OrderBy(x => x.Name).Select(x => new AdvertisementImage() { ID = x.ID, Modified = x.Modified, Name = x.Name }));

                    var existingFiles = Directory.GetFiles(FileSystem.AppDataDirectory, "ad_*.png").Select(x => Path.GetFileName(x)).ToList();

                    var images = BusinessLayer.GetAdvertisementImages();

                    foreach (var image in images)
                    {
                        // The file name encodes the ID and the Modified ticks, so a changed image
                        // gets a new name: ID 7 with 1000 ticks gives ad_7_1000.png. A name
                        // already on disk is not downloaded again.
                        string path = $"ad_{image.ID}_{image.Modified.Ticks}.png";

                        if (!existingFiles.Contains(path))
                        {
                            byte[] imageData = await bsc.GetImage(image.ID);

                            using (var fs = File.OpenWrite(Path.Combine(FileSystem.AppDataDirectory, path)))
                                fs.Write(imageData, 0, imageData.Length);
                        }
                    }

                    var imageFiles = new HashSet<string>(images.Select(x => $"ad_{x.ID}_{x.Modified.Ticks}.png"));
                    // Deletes every ad_*.png file whose name matches no current image. This
                    // removes images dropped from the group and older versions of changed ones.
                    foreach (var fileName in existingFiles.Except(imageFiles).ToList())
                    {
                        File.Delete(Path.Combine(FileSystem.AppDataDirectory, fileName));
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // Any failure, including a failed login or a failed write, returns false; files
                // written before the failure stay on disk.
                Log.Warn(e, "Unable to download advertisement images");
                return false;
            }
        }

        public static async Task<bool> UpdateBrandImage()
        {
            try
            {
                if (!(Settings.AppConfiguration is SolviToConfiguration solviToConfiguration))
                    return false;

                using (var dsc = CreateDataServiceClient(solviToConfiguration))
                {
                    await dsc.Login();

                    // Lists entries named brand.png in the product's client storage. The first
                    // entry with Type F is used, and entries of any other type are ignored.
                    var fileInfos = await dsc.FileGetList(StorageType.Client, Application.Options.Product, "brand.png");

                    FileItem fileInfo = fileInfos.Content.Where(x => x.Type == "F").FirstOrDefault();

                    if (fileInfo != null)
                    {
                        // Downloads only when the server date is later than the stored
                        // BrandImageModified converted to local time; an equal or older date falls
                        // through and returns false.
                        if (Settings.BrandImageModified.ToLocalTime() < fileInfo.Date.ToDateTime())
                        {
                            using (var mem = new MemoryStream())
                            {
                                var fileName = System.IO.Path.Combine(Application.Options.Product, "brand.png");

                                await dsc.FileGet(StorageType.Client, fileName, mem);
                                // An empty download leaves the existing brand.png and the stored
                                // date untouched. Only a non-empty download is written, replacing
                                // the file, and sets the new date.
                                if (mem.Length > 0)
                                {
                                    mem.Position = 0;
                                    string path = Path.Combine(FileSystem.AppDataDirectory, "brand.png");
                                    using (var fs = File.Create(path))
                                        await mem.CopyToAsync(fs);

                                    // Update date
                                    Settings.BrandImageModified = fileInfo.Date.ToDateTime();
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warn(e, "Unable to download brand image");
            }
            // False covers a non-SolviTo configuration, no brand file, an up-to-date image, an
            // empty download and any exception.
            return false;
        }

        public static async Task<int?> GetMe(SolviToConfiguration solviToConfiguration, Action<string> statusAction)
        {
            using (var dsc = CreateDataServiceClient(solviToConfiguration))
            {
                try
                {
                    statusAction?.Invoke(L10N.GetText("Text.Logging in"));
                    if (solviToConfiguration.UserMode == UserMode.Credentials)
                        await dsc.LoginUser(solviToConfiguration.UserName, solviToConfiguration.UserPassword);
                    else if (solviToConfiguration.UserMode == UserMode.ExternalUser)
                        await dsc.LoginExternalUser(solviToConfiguration.UserName, solviToConfiguration.UserPassword);
                    else
                        await dsc.Login(solviToConfiguration.UserID);

                    statusAction?.Invoke(L10N.GetText("Text.Downloading configuration"));
                    // Returns the ID in the Me response, or null when its status is not Success.
                    var response = await dsc.Me();
                    if (response.StatusCode == ResponseStatusCode.Success)
                    {
                        return response.Content.ID;
                    }
                    return null;
                }
                catch (DataServiceException e)
                {
                    throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + e.ExceptionCode.ToString()));
                }
            }
        }

        public static async Task UpdateFirebaseToken(string token, bool alertsPushNotificationMask)
        {
            // Unlike the image methods, a non-SolviTo configuration throws here instead of
            // returning false.
            if (!(Settings.AppConfiguration is SolviToConfiguration solviToConfiguration))
                throw new NotImplementedException($"{nameof(ClearFirebaseToken)} supprts only {nameof(SolviToConfiguration)}");
            using (var client = CreateDataServiceClient(solviToConfiguration))
            {
                try
                {
                    if (solviToConfiguration.UserMode == UserMode.Credentials)
                        await client.LoginUser(solviToConfiguration.UserName, solviToConfiguration.UserPassword);
                    else if (solviToConfiguration.UserMode == UserMode.ExternalUser)
                        await client.LoginExternalUser(solviToConfiguration.UserName, solviToConfiguration.UserPassword);
                    else
                        await client.Login(solviToConfiguration.UserID);

                    var request = new SetPushNotificationRequest()
                    {
                        Token = token
                    };
                    // Only the Alerts flag is ever added; with false, the request keeps the mask
                    // it was created with.
                    if (alertsPushNotificationMask)
                        request.Mask |= PushNotificationMask.Alerts;

                    await client.SetPushNotificationToken(request);
                }
                catch (DataServiceException e)
                {
                    throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + e.ExceptionCode.ToString()));
                }
            }
        }

        public static async Task ClearFirebaseToken(string token)
        {

            if (!(Settings.AppConfiguration is SolviToConfiguration solviToConfiguration))
                throw new NotImplementedException($"{nameof(ClearFirebaseToken)} supprts only {nameof(SolviToConfiguration)}");
            using (var client = CreateDataServiceClient(solviToConfiguration))
            {
                try
                {
                    if (solviToConfiguration.UserMode == UserMode.Credentials)
                        await client.LoginUser(solviToConfiguration.UserName, solviToConfiguration.UserPassword);
                    else if (solviToConfiguration.UserMode == UserMode.ExternalUser)
                        await client.LoginExternalUser(solviToConfiguration.UserName, solviToConfiguration.UserPassword);
                    else
                        await client.Login(solviToConfiguration.UserID);

                    var request = new ClearPushNotificationRequest()
                    {
                        Token = token
                    };
                    // Unregisters the given token on the server after the same login as
                    // UpdateFirebaseToken, and converts errors the same way.
                    await client.ClearPushNotificationToken(request);
                }
                catch (DataServiceException e)
                {
                    throw new Exception(L10N.GetText("Error.DataServiceExceptionCode." + e.ExceptionCode.ToString()));
                }
            }
        }
    }
}
