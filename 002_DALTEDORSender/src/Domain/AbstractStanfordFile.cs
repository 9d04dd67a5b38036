/*
 * Provides a disposable base type for the two file standards, built by a factory that picks
 * StanfordfilClassic or Stanfordfil2010 from the file's extension. Subclasses supply reading,
 * correcting and saving. Each instance gets a fresh Guid when constructed. Disposal follows the
 * standard dispose pattern and forwards to DisposeXml at most once.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DALTEDOR.Sender.Domain
{
    abstract public class AbstractStanfordFile : IDisposable
    {
        public FileInfo fi { get; set; }
        public string Guid { get; set; }
        public long Size;
        /// <summary>
        /// Set after the first disposal so that repeated Dispose calls never run DisposeXml again.
        /// </summary>
        private bool disposed = false;

        protected AbstractStanfordFile()
        {
            Guid = Utilities.getNewGUID();
        }

        internal abstract Dictionary<int, string> Get2990Extensions();
        internal abstract void DeleteExtensions();
        internal abstract void Save();
        public abstract List<ObjectDefinitionValues> GetObjectDefinitionValues();
        public abstract bool RettaObjectDefinitionValues(List<ObjectDefinitionValues> odv);
        public abstract bool KanValideras();
        public abstract bool Komplettera();
        public abstract bool Retta(string vonum, string objektid = null, string delobjectid = null, int index = 0);
        public abstract string GetVonum(int index = 0);
        public abstract string GetObjektId(int index = 0);
        public abstract string GetObjektNamn(int index = 0);
        public abstract string GetDelobjektId(int index = 0);
        public abstract Koordinater GetStamkoordinater();
        public abstract Koordinater GetAvleggskoordinater();
        public abstract void DisposeXml();

        public void Dispose()
        {
            Dispose(true);
            // No finalizer is declared here, so this only matters if a subclass adds one.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            // DisposeXml runs only on explicit disposal, not on a finalizer path where disposing
            // is false.
            if (disposing)
            {
                DisposeXml();
            }
            disposed = true;
        }

        public static AbstractStanfordFile CreateStanfordFile(string fullPath)
        {
            string fileExtension = Utilities.GetFileExtensionFromFilename(fullPath);
            // The shared Globals handler maps the extension to a standard, and any other result
            // falls out of the switch.
            switch (Globals.filparOchSokvegarHandler.stanfordFilparen.ResolveStandardFromExtension(fileExtension))
            {
                case Enums.Standards.StanForDClassic:
                    return new StanfordfilClassic(fullPath);
                case Enums.Standards.StanForD2010:
                    return new Stanfordfil2010(fullPath);
            }
            // Extensions that resolve to neither standard end here, so callers get an
            // ArgumentException rather than null.
            throw new ArgumentException("Extension på filen " + fullPath + " indikerar att filen inte är en Stanford-fil.");
        }

    }
}
