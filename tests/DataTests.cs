/*
 * Round-trips saved progress through a copy of the shipped Data.xml held in a fresh temporary
 * folder: it loads level 1, saves level 3, then reads it back with a new data manager.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
    // Progress is read from a copy of the shipped Data.xml, written back, and read again.
    [Fact]
    public void LevelIsLoadedSavedAndLoadedAgain()
    {
        EngineHost.Reset();
        // A random temporary folder keeps the shipped file unchanged; the folder is deleted when
        // the test ends.
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string file = Path.Combine(dir, "StreamingAssets/Datas/Data.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.Copy(Path.Combine(Application.dataPath, "StreamingAssets/Datas/Data.xml"), file);
        EngineHost.SetDataPath(dir);
        S_GameManager gm = Scene.Obj("GameManager").Add<S_GameManager>();
        S_DataManager data = Scene.Obj("DataManager").Add<S_DataManager>();
        EngineHost.Step();

        data.LoadDataFromXml();
        Assert.Equal(1, gm.gameLevel);

        data.dataLevel = 3;
        data.SaveToXml();
        // Saving loads level 1 and destroys the data manager, so a new one is added before reading
        // again.
        EngineHost.Step();
        Assert.Equal(new[] { 1 }, EngineHost.LoadedLevels);
        Assert.True(data == null);

        S_DataManager fresh = Scene.Obj("DataManager").Add<S_DataManager>();
        EngineHost.Step();
        fresh.LoadDataFromXml();
        Assert.Equal(3, gm.gameLevel);
        Directory.Delete(dir, true);
    }
}
