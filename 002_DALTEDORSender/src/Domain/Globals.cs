/*
 * Application-wide static state: loggers, repositories, loaded settings objects, the file-pair
 * handler, IoT connection objects and two change-notification properties. Initialize, or
 * LoadAllSettings on its own, fills the settings from their repositories in a fixed order, because
 * later steps read results from earlier ones. IotHubConnectionString raises
 * IotHubConnectionStringChanged only when its value actually changes. ConfigUpdated raises
 * ConfigUpdatedEvent when it goes from false to true. Most members are public static fields that
 * any part of the program can read or replace.
 */
using System.Collections.Generic;
using System.Threading;
using DALTEDOR.Sender.Domain.UserSettings;
using DALTEDOR.Sender.Infra;
using DALTEDOR.Sender.Infra.Messaging;
using DALTEDOR.Sender.Infra.UserSettings;

namespace DALTEDOR.Sender.Domain
{
    public static class Globals
    {
        // App-Settings
        public static TraceLogger traceLogger = new TraceLogger("Sender XC");
        public static LoggerForSender loggerForSender = new LoggerForSender();

        // User-Settings

        public static IIotHubConnectionStringRepository iotHubConnectionStringRepository = new IotHubConnectionStringRepository();
        /// <summary>
        /// Backing value for IotHubConnectionString; it stays null until LoadAllSettings assigns
        /// it.
        /// </summary>
        private static string _iotHubConnectionString= null;

        public delegate void EventHandlerForOnIotHubConnectionChangeDelegate(string connectionString);
        public static event EventHandlerForOnIotHubConnectionChangeDelegate IotHubConnectionStringChanged;
        private static void OnIotHubConnectionChanged(string connectionstring)
        {
            IotHubConnectionStringChanged?.Invoke(connectionstring);
        }

        /// <summary>
        /// needs to be reset on the Globals.deviceClient.CloseAsync() event
        /// otherwise message will not send
        /// </summary>
        public static string IotHubConnectionString
        {
            get
            {
                return _iotHubConnectionString;
            }
            set
            {
                // Strings compare by value, so assigning an equal string, or null when it is
                // already null, raises no event.
                if(_iotHubConnectionString == value)
                { return; }
                
                _iotHubConnectionString = value;
                // Handlers receive the new value, which may be null.
                OnIotHubConnectionChanged(_iotHubConnectionString);
            }
        }

        public static ISenderInstellningarRepository senderInstellningarRepository = new SenderInstellningarRepository();
        public static ISenderApplicationSettingsRepository senderApplicationSettingsRepository = new SenderApplicationSettingsRepository();
        public static IIntervalSettingsRepository intervalSettingsRepository = new IntervalSettingsRepository();
        public static IValbaraStyrsystemRepository valbaraStyrsystemRepository = new ValbaraStyrsystemRepository();
        public static IValbaraMaskintillverkareRepository valbaraMaskintillverkareRepository = new ValbaraMaskintillverkareRepository();
        public static IValbaraAggregatRepository valbaraAggregatRepository = new ValbaraAggregatRepository();
        public static IValbaraUppdragsgivareRepository valbaraUppdragsGivareRepository = new ValbaraUppdragsgivareRepository();
        public static IDeviceSettingsRepository deviceSettingsRepository = new DeviceSettingsRepository();
        public static IAonumValidationResultRepository aonumValidationResultRepository = new AonumValidationResultRepository();
        public static IErrorFileContentRepository errorFileContentRepository = new ErrorFileContentRepository();
        public static IFileFeedbackRepository fileFeedbackRepository = new FileFeedbackRepository();
        public static ValbaraStyrsystem valbaraStyrsystem = new ValbaraStyrsystem();
        public static ValbaraMaskintillverkare valbaraMaskintillverkare = new ValbaraMaskintillverkare();
        public static ValbaraAggregat valbaraAggregatA = new ValbaraAggregat();
        public static ValbaraAggregat valbaraAggregatB = new ValbaraAggregat();
        public static ValbaraUppdragsgivare valbaraUppdragsgivare = new ValbaraUppdragsgivare();
        public static SenderInstellningar senderInstellningar = new SenderInstellningar();
        public static SenderApplicationSettings senderApplicationSettings = new SenderApplicationSettings();
        public static IntervalSettings intervalSettings = new IntervalSettings();
        public static DeviceSettings deviceSettings = new DeviceSettings();
        public static FilparOchSokvegarHandler filparOchSokvegarHandler = new FilparOchSokvegarHandler();

        public static List<string> IgnoreCoordinates = new List<string>();

        public static bool VisaGrundinstellningar = false;

        public static StanfordFiltypFileWatcherManager stanfordFiltypFileWatcherManager = new StanfordFiltypFileWatcherManager();

        //Holders info if IoTHub service needs to be cancelled
        public static CancellationTokenSource IoTCancellationTokenSource = new CancellationTokenSource();

        //Holds info if there is a vad available
        public static HostContactDetector hostContactDetector;

        //Holds information for IoT for portable devices
        internal static DeviceClientWrapper deviceClient;

        /// <summary>
        /// Filled at the end of LoadAllSettings and empty until then; classic files copy both
        /// strings into their 2990 block.
        /// </summary>
        public static string netFrameworkVersions = "";
        public static string hotfixes = "";
        public delegate void EventHandlerForOnConfigUpdatedDelegate();
        public static event EventHandlerForOnConfigUpdatedDelegate ConfigUpdatedEvent;
        private static void OnConfigUpdatedEvent()
        {
            ConfigUpdatedEvent?.Invoke();
        }
        /// <summary>
        /// needs to be reset on the Globals.deviceClient.CloseAsync() event
        /// otherwise message will not send
        /// </summary>
        private static bool _configUpdated;
        public static bool ConfigUpdated
        {
            get
            {
                return _configUpdated;
            }
            // Assigning false resets the latch. Assigning true raises the event, once until the
            // next reset.
            set
            {
                //_configUpdated == false
                //set to true if false
                //and do event

                if(_configUpdated == value)
                { return; }

                _configUpdated = value;
                if(value)
                { OnConfigUpdatedEvent(); }
            }
            
        }
        /// <summary>
        /// Each call reloads every setting, but the HostContactDetector is created only on the
        /// first call.
        /// </summary>
        public static void Initialize()
        {
            LoadAllSettings();
            if (hostContactDetector == null)
            {
                hostContactDetector = new HostContactDetector();
            }
        }

        public static void LoadAllSettings()
        {
            // The debug callback is registered again on every load, so a cancellation writes the
            // message once per registration.
            var canceltoken = IoTCancellationTokenSource.Token;
            canceltoken.Register(() =>
            {
                traceLogger.Debug("IoTCancellationTokenSource was cancelled.");
            });

            senderApplicationSettings = senderApplicationSettingsRepository.Load();
            // Assigning through the property raises IotHubConnectionStringChanged when the
            // decrypted value differs from the current one.
            IotHubConnectionString = iotHubConnectionStringRepository.LoadAndDecrypt();

            valbaraStyrsystem = valbaraStyrsystemRepository.Load();
            valbaraMaskintillverkare = valbaraMaskintillverkareRepository.Load();
            // A and B come from two separate Load calls on the same repository.
            valbaraAggregatA = valbaraAggregatRepository.Load();
            valbaraAggregatB = valbaraAggregatRepository.Load();
            valbaraUppdragsgivare = valbaraUppdragsGivareRepository.Load();
            // senderInstellningar must be loaded before the file-pair section below, which reads
            // its BevakadeFiltyper.
            senderInstellningar = senderInstellningarRepository.Load();
            intervalSettings = intervalSettingsRepository.Load();
            deviceSettings = deviceSettingsRepository.Load();

            #region Nytt med XML
            // The repositories are assigned before any handler load, because those methods call
            // through them.
            filparOchSokvegarHandler.repFilparen = new ValbaraStanfordFilparRepository();
            filparOchSokvegarHandler.repSokvegar = new FilparensSokvegarRepository();
            filparOchSokvegarHandler.LoadValbaraFilpar();

            // A missing saved path list for a direction is rebuilt from the watched file types and
            // saved.
            if(!filparOchSokvegarHandler.LoadSokvegarSkicka())
            {
                filparOchSokvegarHandler.SkapaNyXmlFilUtifranSenderinstellningar(Enums.Kommunikationsriktning.Skicka, Globals.senderInstellningar.BevakadeFiltyper);
            }
            if(!filparOchSokvegarHandler.LoadSokvegarHamta())
            {
                filparOchSokvegarHandler.SkapaNyXmlFilUtifranSenderinstellningar(Enums.Kommunikationsriktning.Hamta, Globals.senderInstellningar.BevakadeFiltyper);
            }

            // Runs last, once both path lists exist, to join them with the file pairs.
            filparOchSokvegarHandler.UpdateFilpardata();
            #endregion

            // With no user name configured, the stored connection string is reset, and with it the
            // value in IotHubConnectionString.
            if (string.IsNullOrEmpty(Globals.senderInstellningar.Anvendarnamn))
            {
                iotHubConnectionStringRepository.Reset();
            }

            netFrameworkVersions = VersionHelper.GetInstalledNetframeworks();
            hotfixes = VersionHelper.GetInstalledHotFixes();
        }
    }
}
