/*
 * Keeps one FileWatcherStanfordFiles per watched folder, rebuilds the set on request, and can
 * sweep those folders to move matching files. The watcher list is the only state. The watched
 * folders come from Globals.filparOchSokvegarHandler for the Skicka direction, and are fetched
 * again on each setup or sweep, so both follow the current settings. Matching files found in a
 * sweep go to FileMover.MoveStyrsystemfil.
 */
using System.Collections.Generic;
using System.IO;

namespace DALTEDOR.Sender.Domain
{
    public class StanfordFiltypFileWatcherManager
    {
        private readonly List<Infra.FileWatcherStanfordFiles> fileWatcherLista = new List<Infra.FileWatcherStanfordFiles>();

        private void AddFileSystemWatcher(string path, string extension)
        {
            Infra.FileWatcherStanfordFiles fws = new Infra.FileWatcherStanfordFiles(path, extension);
            fileWatcherLista.Add(fws);
        }

        /// <summary>
        /// Each underlying FileSystemWatcher is disposed before the list is cleared, so watchers
        /// that have been replaced stop raising events.
        /// </summary>
        private void DeleteAllFilesystemWatchers()
        {
            for (int i = 0; i <= fileWatcherLista.Count -1; i++)
            {
                fileWatcherLista[i].fileSystemWatcher.Dispose();
            }

            fileWatcherLista.Clear();
        }

        public int AntalUppsattaFileSystemWatchers
        {
            // After setup this is 1 plus the number of folder and extension pairs, for example 3
            // when two pairs are watched.
            get { return fileWatcherLista.Count; }
        }

        public void SetUpFilewatchersForBevakadeFiltyper()
        {
            // Runs first, so calling setup again replaces the watchers instead of adding to them.
            DeleteAllFilesystemWatchers();

            // * är för buggfix, att FileSystemWatcher.Changed fyrar av varje gång det finns en fil i bevakat filkatalog
            AddFileSystemWatcher(Infra.Folders.SendToDaltedor, "*.*");

            List<BevakadMappOchExtension> utvaldaMapparOchExtensions = Globals.filparOchSokvegarHandler.BevakadeMapparOchExtensions(Enums.Kommunikationsriktning.Skicka);

            for (int i = 0; i <= utvaldaMapparOchExtensions.Count-1; i++)
            {
                // The extension is expected without a dot, because "*." is put in front of it:
                // "abc" becomes "*.abc".
                AddFileSystemWatcher(utvaldaMapparOchExtensions[i].FolderName, "*." + utvaldaMapparOchExtensions[i].valdExtension);
            }
        }

        public void FlyttaAllaBevakadeFiler()
        {
            List<BevakadMappOchExtension> utvaldaMapparOchExtensions = Globals.filparOchSokvegarHandler.BevakadeMapparOchExtensions(Enums.Kommunikationsriktning.Skicka);

            for (int i = 0; i <= utvaldaMapparOchExtensions.Count-1; i++)
            {
                FlyttaSamtligaFilerIMappenSomUppfyllerAngivenExtension(utvaldaMapparOchExtensions[i].FolderName, utvaldaMapparOchExtensions[i].valdExtension);
            }
        }

        private void FlyttaSamtligaFilerIMappenSomUppfyllerAngivenExtension(string foldername, string extension)
        {
            // Only the folder itself is searched, not its subfolders, and a missing folder makes
            // Directory.GetFiles throw. On Windows a pattern with a three-letter extension also
            // matches longer extensions that start with those letters.
            string[] filePaths = Directory.GetFiles(foldername, "*." + extension);
            foreach(string filepath in filePaths)
            {
                Infra.FileMover.MoveStyrsystemfil(filepath);
            }
        }
    }
}
