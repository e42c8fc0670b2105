/*
 * Loads every physics and slope table. The source is Terrain.unity3d under Resource.ResourceURL
 * when resource patching is on, or the local TerrainText/ folder otherwise. FileListPhysics names
 * the files under Physics/, each passed to FileLoad. The list is then cleared, and FileListSlope
 * names the files under Slope/, each passed to FileLoadSlope. A failing file is traced and
 * skipped, so the rest still load.
 */
using System;

using UnityEngine;

using Swift.Infra;
using NGameProcess.NStatic.NFunction;
using NGameObject.NResource.NMonoBehaviour.NDownload;
using ClientLogic.NXml;

using Swift.Infra.NSheet;

namespace NPhysics.NTable
{
    public class Loader
    {
        public static void Load()
        {
            string path = string.Empty;

            if (Config.ResourcePatchUse)
            {
                path = Resource.ResourceURL + "Terrain.unity3d";
            }
            else
            {
                path = "TerrainText/";
            }

            // The folder is opened before any load and disposed when the using block ends.
            using (TableLoader.Folder folder = new TableLoader.Folder(path))
            {
                folder.Open();
                
                // Used only to build the file name passed on for error reports, whatever the real
                // source is.
                string standardRootFolder = "TerrainText/";

                Swift.Infra.Trace.WriteLine(@"<Physics/FileList>");
                
                Static.FileList.Loader("FileListPhysics", folder.Load("FileListPhysics"));
                foreach (FileList.Flyweight fileListInformation in Static.FileList.FlyweightList)
                {
                    try
                    {
                        // FileLoad handles its own parsing failures and returns false, which is
                        // ignored here. This catch covers what folder.Load throws, tracing the
                        // code and file name before moving on to the next entry.
                        string rawData = folder.Load("Physics/" + fileListInformation.fileName); 
                        Static.FileList.FileLoad(fileListInformation.code, standardRootFolder + fileListInformation.fileName, rawData);
                    }
                    catch (Exception exe)
                    {
                        Crittercism.LogHandledException(exe);

                        string trace = string.Empty;
                        trace += "\t<Flyweight Code=\"" + fileListInformation.code + "\" FileName=\"" + fileListInformation.fileName + "\">";
                        trace += " Exception " + exe.ToString() +" </Flyweight>";
                        Swift.Infra.Trace.WriteLine(trace);
                    }
                }
                // Cleared because FileList.Loader appends, so the slope pass would otherwise run
                // the physics entries again.
                Static.FileList.FlyweightList.Clear();
                
                
                Swift.Infra.Trace.WriteLine(@"<Slope/FileList>");
                
                Static.FileList.Loader("FileListSlope", folder.Load("FileListSlope"));
                foreach (FileList.Flyweight fileListInformation in Static.FileList.FlyweightList)
                {
                    try
                    {
                        string rawData = folder.Load("Slope/" + fileListInformation.fileName); 
                        Static.FileList.FileLoadSlope(fileListInformation.code, standardRootFolder + fileListInformation.fileName,rawData);
                    }
                    catch (Exception exe)
                    {
                        Crittercism.LogHandledException(exe);

                        string trace = string.Empty;
                        trace += "\t<Flyweight Code=\"" + fileListInformation.code + "\" FileName=\"" + fileListInformation.fileName + "\">";
                        trace += " Exception " + exe.ToString() +" </Flyweight>";
                        Swift.Infra.Trace.WriteLine(trace);
                    }
                }


                Swift.Infra.Trace.WriteLine(@"</Slope/FileList>");
            }
        }
    }
}
