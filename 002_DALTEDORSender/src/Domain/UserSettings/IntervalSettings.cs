using System;
using System.Xml.Serialization;

namespace DALTEDOR.Sender.Domain.UserSettings
{
    [Serializable]
    public class IntervalSettings
    {
        /// <summary>
        /// Not serialised, so the check interval is always 120000 ms.
        /// </summary>
        [XmlIgnore]
        public int CheckConnectivityInterval { get; } = 120000; // 2 minutes

        private int _webApiTimeout = 15000; // 15 seconds means, Request Timeout
        private int _fileMoveDelay = 30000; // 30 seconds means time between retrys after file is locked
        /// <summary>
        /// With the defaults, ten retries 30 seconds apart give about 5 minutes of waiting.
        /// </summary>
        private int _fileMoveTrys = 10; // 10 times means numbers of retrys after file is locked

        private int _fileMoveLockDelay = 1000; // 1 second means time between retrys after file is locked
        /// <summary>
        /// With the defaults, thirty retries 1 second apart give about 30 seconds of waiting.
        /// </summary>
        private int _fileMoveLockTrys = 30; // 30 times means numbers of retrys after file is locked

        /// <summary>
        /// These setters ignore zero or negative values and keep the previous value, so a bad
        /// setting falls back to the default.
        /// </summary>
        public int WebApiTimeout
        {
            get
            {
                return _webApiTimeout;
            }
            set
            {
                _webApiTimeout = value > 0 ? value : _webApiTimeout;
            }
        }

        public int FileMoveDelay
        {
            get
            {
                return _fileMoveDelay;
            }
            set
            {
                _fileMoveDelay = value > 0 ? value : _fileMoveDelay;
            }
        }

        public int FileMoveTrys
        {
            get
            {
                return _fileMoveTrys;
            }
            set
            {
                _fileMoveTrys = value > 0 ? value : _fileMoveTrys;
            }
        }

        public int FileMoveLockDelay
        {
            get
            {
                return _fileMoveLockDelay;
            }
            set
            {
                _fileMoveLockDelay = value > 0 ? value : _fileMoveLockDelay;
            }
        }

        public int FileMoveLockTrys
        {
            get
            {
                return _fileMoveLockTrys;
            }
            set
            {
                _fileMoveLockTrys = value > 0 ? value : _fileMoveLockTrys;
            }
        }
    }
}
