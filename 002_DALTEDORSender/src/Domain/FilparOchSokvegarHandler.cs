/*
 * Keeps the selectable file pairs and their saved folder paths for the Skicka and Hamta
 * directions, and joins them into one Filpardata list per direction. GetNersparningssokvegar and
 * BevakadeMapparOchExtensions read only those joined lists. The repositories must be assigned
 * before the Load and Save methods use them. LoadValbaraFilpar and both path loads have to run
 * before UpdateFilpardata. When a path list cannot be loaded,
 * SkapaNyXmlFilUtifranSenderinstellningar rebuilds it from watched file types and saves it, and
 * UpdateFilpardata must then run again to refresh the joined lists.
 */
using System;
using System.Collections.Generic;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
    public class FilparOchSokvegarHandler
    {
        /// <summary>
        /// Selectable file pairs for both directions; LoadValbaraFilpar replaces it and
        /// UpdateFilpardata reads it.
        /// </summary>
        public ValbaraStanfordFilpar stanfordFilparen = new ValbaraStanfordFilpar();
        /// <summary>
        /// Joined result for Skicka, rebuilt by UpdateFilpardata with one entry per Skicka file
        /// pair.
        /// </summary>
        public List<Filpardata> filpardataSkicka = new List<Filpardata>();
        /// <summary>
        /// Joined result for Hamta; GetNersparningssokvegar treats its last entry as the catch-all.
        /// </summary>
        public List<Filpardata> filpardataHamta = new List<Filpardata>();

        /// <summary>
        /// Saved paths per file-pair name; null after a load that found no saved list, until the
        /// list is rebuilt.
        /// </summary>
        public List<FilparetsSokvegar> filparensSokvegarSkicka = new List<FilparetsSokvegar>();
        public List<FilparetsSokvegar> filparensSokvegarHamta = new List<FilparetsSokvegar>();

        /// <summary>
        /// Must be set before the LoadSokvegar and SaveSokvegar methods are called.
        /// </summary>
        public IFilparensSokvegarRepository repSokvegar;

        /// <summary>
        /// Must be set before LoadValbaraFilpar is called.
        /// </summary>
        public IValbaraStanfordFilparRepository repFilparen;


        public void UpdateFilpardata()
        {
            // Both lists are rebuilt from scratch, so this must run again after any change to the
            // file pairs or the path lists.
            filpardataSkicka = SkapaFilparensSokvegar(Enums.Kommunikationsriktning.Skicka, filparensSokvegarSkicka);
            filpardataHamta = SkapaFilparensSokvegar(Enums.Kommunikationsriktning.Hamta, filparensSokvegarHamta);
        }

        /// <summary>
        /// En hjälpfunktion för att skapa FilparOchSokvegarHandler.XmlAttribut
        /// </summary>
        /// <param name="riktning"></param>
        private List<Filpardata> SkapaFilparensSokvegar(Enums.Kommunikationsriktning riktning, List<FilparetsSokvegar> sokvegar)
        {
            var filpardataList = new List<Filpardata>();

            // Every file pair of the requested direction gets exactly one entry, in file-pair
            // order, whether or not paths were saved for it.
            for (int i = 0; i < stanfordFilparen.Filparen.Count; i++)
            {
                StanfordFilpar FilparetObjekt = stanfordFilparen.Filparen[i];

                if (FilparetObjekt.Riktning == riktning)
                {
                    Filpardata filpardata = new Filpardata();
                    filpardata.Namn = FilparetObjekt.Namn;
                    filpardata.Riktning = FilparetObjekt.Riktning;
                    filpardata.ExtensionStanfordClassic = FilparetObjekt.StanfordClassic.Extension;
                    filpardata.ExtensionStanford2010 = FilparetObjekt.Stanford2010.Extension;

                    bool found = false;
                    for (int j = 0; j < sokvegar.Count; j++)
                    {
                        // The first saved entry with the same name wins; later entries with that
                        // name are ignored.
                        if (FilparetObjekt.Namn == sokvegar[j].FilparetsNamn)
                        {
                            filpardata.ValdStandard = sokvegar[j].ValdStandard;
                            filpardata.Sokvegar = sokvegar[j].Sokvegar;
                            filpardataList.Add(filpardata);
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // Without saved paths the pair is marked Ingen and given two empty paths.
                        // Code that indexes Sokvegar[0] and [1] still works, and no folder is
                        // watched for the pair.
                        filpardata.ValdStandard = Enums.Standards.Ingen;
                        filpardata.Sokvegar = new List<string>();
                        filpardata.Sokvegar.Add("");
                        filpardata.Sokvegar.Add("");
                        filpardataList.Add(filpardata);
                    }
                }
            }
            return filpardataList;
        }

        public List<string> GetNersparningssokvegar(string extension)
        {
            // Matching ignores case, so "XML" and "xml" are the same; a null extension throws
            // here.
            extension = extension.ToLower();

            // err files always go to the error folder; the second element is a message, not a
            // path.
            if (extension == "err")
            {
                return new List<string>() { Folders.ErrorFiles, "Err-formatet hanteras av Sender" };
            }



            // Every entry except the last is checked, and only against its 2010 extension. The
            // first match with at least one non-empty path wins, and each Sokvegar list needs at
            // least two elements.
            for (int i = 0; i < filpardataHamta.Count - 1; i++)
            {
                var filpardata = filpardataHamta[i];

                if (extension == filpardata.ExtensionStanford2010.ToLower())
                {
                    if (filpardataHamta[i].Sokvegar[0] != "" || filpardataHamta[i].Sokvegar[1] != "")
                        return filpardataHamta[i].Sokvegar;
                }
            }


            // Otherwise the last Hamta entry's paths are returned, but only when the list has more
            // than one entry; with zero or one entry the error folder and a message come back.
            if (filpardataHamta.Count > 1)
            {
                return filpardataHamta[filpardataHamta.Count - 1].Sokvegar;
            }

            return new List<string>() { Folders.ErrorFiles, "Xml-filen med sökvägar saknas" };
        }

        /// <summary>
        /// Rabbit#1228
        /// </summary>
        /// <param name="riktning"></param>
        /// <returns></returns>
        public List<BevakadMappOchExtension> BevakadeMapparOchExtensions(Enums.Kommunikationsriktning riktning)
        {
            var filpardataListaAttAnvanda = new List<Filpardata>();
            // Any other direction leaves the list empty, so the result is empty.
            if (riktning == Enums.Kommunikationsriktning.Hamta)
                filpardataListaAttAnvanda = filpardataHamta;
            if (riktning == Enums.Kommunikationsriktning.Skicka)
                filpardataListaAttAnvanda = filpardataSkicka;

            List<BevakadMappOchExtension> bevakadeExtensions = new List<BevakadMappOchExtension>();
            for (int i = 0; i < filpardataListaAttAnvanda.Count; i++)
            {
                var filpardata = filpardataListaAttAnvanda[i];
                // Pairs set to Ingen or to any other standard produce no watched folders.
                if (filpardata.ValdStandard == Enums.Standards.StanForDClassic || filpardata.ValdStandard == Enums.Standards.StanForD2010)
                {
                    for (int j = 0; j < filpardata.Sokvegar.Count; j++)
                    {
                        // Blank or whitespace-only paths are skipped, so paths "C:\in" and " "
                        // give one watched folder.
                        if (filpardata.Sokvegar[j].Trim() != "")
                        {
                            var avsokesMapp = new BevakadMappOchExtension();
                            avsokesMapp.valdStandard = filpardata.ValdStandard;
                            avsokesMapp.valdExtension = filpardata.ValdExtension();
                            avsokesMapp.FolderName = filpardata.Sokvegar[j];
                            bevakadeExtensions.Add(avsokesMapp);
                        }
                    }
                }
            }
            return bevakadeExtensions;
        }


        /// <summary>
        /// Skapa nya listor utifrån senderinstallningar
        /// </summary>
        /// <param name="riktning"></param>
        public void SkapaNyXmlFilUtifranSenderinstellningar(Enums.Kommunikationsriktning riktning, List<BevakadFiltyp> bevakadeFiltyper)
        {
            var nyaFilparetsSokvegarLista = new List<FilparetsSokvegar>();
            nyaFilparetsSokvegarLista.Clear();

            // The file pairs are read through a new repository here rather than repFilparen, and
            // stanfordFilparen is left unchanged.
            ValbaraStanfordFilpar valbaraFilpar = new ValbaraStanfordFilpar();
            ValbaraStanfordFilparRepository valbaraFilparRepository = new ValbaraStanfordFilparRepository();

            valbaraFilpar = valbaraFilparRepository.Load();


            for (int i = 0; i < valbaraFilpar.Filparen.Count; i++)
            {
                if (valbaraFilpar.Filparen[i].Riktning == riktning)
                {
                    // For each file pair, the first watched type with the same name and at least
                    // one path is used; same-named types with no paths are passed over.
                    for (int j = 0; j < bevakadeFiltyper.Count; j++)
                    {
                        var bevakadFiltyp = bevakadeFiltyper[j];
                        if (bevakadFiltyp.StanfordFilpar.Namn == valbaraFilpar.Filparen[i].Namn)
                        {
                            // prdthp is never kept on the Classic standard, and the caller's
                            // BevakadFiltyp object itself is switched to Ingen.
                            if (bevakadFiltyp.StanfordFilpar.Namn == "prdthp" && bevakadFiltyp.ValdStandard == Enums.Standards.StanForDClassic)
                            {
                                bevakadFiltyp.ValdStandard = Enums.Standards.Ingen;
                            }
                            if (bevakadFiltyp.Sokvegar.Count > 0)
                            {
                                var nyttFilSokvagarObjekt = new FilparetsSokvegar();
                                nyttFilSokvagarObjekt.ValdStandard = bevakadFiltyp.ValdStandard;
                                // The new entry shares the watched type's path list object rather
                                // than holding a copy.
                                nyttFilSokvagarObjekt.Sokvegar = bevakadFiltyp.Sokvegar;
                                nyttFilSokvagarObjekt.FilparetsNamn = bevakadFiltyp.StanfordFilpar.Namn;
                                nyaFilparetsSokvegarLista.Add(nyttFilSokvagarObjekt);
                                break;
                            }
                        }
                    }
                }
            }

            // Hamta lists always end with an extra övriga entry that points at the Download folder
            // on the 2010 standard.
            if (riktning == Enums.Kommunikationsriktning.Hamta)
            {
                var sokvagaMedMedDownload = new List<string>();
                sokvagaMedMedDownload.Add(Folders.Download);
                sokvagaMedMedDownload.Add("");
                var nyttFilSokvagarObjekt = new FilparetsSokvegar();
                nyttFilSokvagarObjekt.ValdStandard = Enums.Standards.StanForD2010;
                nyttFilSokvagarObjekt.Sokvegar = sokvagaMedMedDownload;
                nyttFilSokvagarObjekt.FilparetsNamn = "övriga";
                nyaFilparetsSokvegarLista.Add(nyttFilSokvagarObjekt);
            }

            // Saving goes through a new repository rather than repSokvegar. The in-memory list is
            // replaced, but the joined lists stay stale until UpdateFilpardata runs.
            var sokvagarRepository = new FilparensSokvegarRepository();
            if (riktning == Enums.Kommunikationsriktning.Skicka)
            {
                sokvagarRepository.SaveSkicka(nyaFilparetsSokvegarLista);
                filparensSokvegarSkicka = nyaFilparetsSokvegarLista;
            }
            if (riktning == Enums.Kommunikationsriktning.Hamta)
            {
                sokvagarRepository.SaveHamta(nyaFilparetsSokvegarLista);
                filparensSokvegarHamta = nyaFilparetsSokvegarLista;
            }
        }


        public void LoadValbaraFilpar()
        {
            stanfordFilparen = repFilparen.Load();
        }

        public bool LoadSokvegarSkicka()
        {
            filparensSokvegarSkicka = repSokvegar.LoadSokvegarForSkicka();
            // A null result means no saved list exists; false tells the caller to rebuild it.
            if (filparensSokvegarSkicka == null)
                return false;
            return true;
        }

        public bool LoadSokvegarHamta()
        {
            filparensSokvegarHamta = repSokvegar.LoadSokvegarForHamta();
            if (filparensSokvegarHamta == null)
                return false;
            return true;
        }

        public void SaveSokvegarSkicka()
        {
            repSokvegar.SaveSkicka(filparensSokvegarSkicka);
        }

        public void SaveSokvegarHamta()
        {
            repSokvegar.SaveHamta(filparensSokvegarHamta);
        }
    }
}
