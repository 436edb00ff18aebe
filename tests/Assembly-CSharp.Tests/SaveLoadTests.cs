/*
 * Tests SaveLoad directly in this process, through its queued Save and Load calls. NewDataPath
 * points UNITY_PERSISTENT_DATA_PATH at a new temp folder without creating it. Save and Load only
 * queue work, so Pump calls SaveLoad.Update until the queue is empty, and Load reports its
 * callback's result with 99 meaning the callback never ran. The assembly-wide attribute stops
 * xUnit from running tests in parallel, because environment variables and static SaveLoad and
 * Steam state are shared by the whole process; the global using makes Xunit visible in every test
 * file.
 */
global using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveLoadTests
{
    static string NewDataPath()
    {
        string path = Path.Combine(Path.GetTempPath(), "agstest-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", path);
        return path;
    }

    static void Pump()
    {
        // Capped at 10 updates so a stuck queue cannot hang the test; the asserts then catch it.
        for (int i = 0; i < 10 && SaveLoad.IsWorking(); i++) SaveLoad.Update();
    }

    static (byte[], int) Load(string fileName)
    {
        (byte[], int) got = (null, 99);
        // The callback overwrites the tuple, so a result of 99 after the Pump means the load never
        // reported.
        SaveLoad.Load(fileName, (bytes, result) => got = (bytes, result));
        Pump();
        return got;
    }

    [Fact]
    public void SavedGameDataComesBackThroughLoad()
    {
        string path = NewDataPath();
        byte[] data = { 1, 2, 3, 250, 0, 7 };
        // GetData with true wraps the six bytes in the game-file frame.
        byte[] framed = SaveLoad.GetData(data, true, SaveLoad.eSaveFileType.SAVEFILE_GAME);
        int saveResult = 99;
        SaveLoad.Save(SaveLoad.GetGameFileName(), () => framed, r => saveResult = r);
        Pump();

        Assert.Equal(0, saveResult);
        // The file on disk holds exactly the framed bytes.
        Assert.Equal(framed, File.ReadAllBytes(Path.Combine(path, "file01.bin")));
        var (bytes, result) = Load("file01.bin");
        Assert.Equal(0, result);
        Assert.Equal(data, SaveLoad.GetData(bytes, false, SaveLoad.eSaveFileType.SAVEFILE_GAME));

        // Flipping one bit in the last byte makes the unwrap return null.
        bytes[bytes.Length - 1] ^= 0x10;
        Assert.Null(SaveLoad.GetData(bytes, false, SaveLoad.eSaveFileType.SAVEFILE_GAME));
    }

    [Fact]
    public void MissingOrEmptyFileIsReportedToTheCaller()
    {
        string path = NewDataPath();
        // The data folder was never created, so the load reports NO_FILE and no bytes.
        var (bytes, result) = Load("file21.bin");
        Assert.Null(bytes);
        Assert.NotEqual(0, result);
        Assert.Equal(SaveLoadControllerBase.eErrorCode.NO_FILE, SaveLoad.GetErrorCode());

        Directory.CreateDirectory(path);
        // A file that exists but is empty is reported as FILE_BROKEN rather than missing.
        File.WriteAllBytes(Path.Combine(path, "file21.bin"), new byte[0]);
        (bytes, result) = Load("file21.bin");
        Assert.Null(bytes);
        Assert.Equal(SaveLoadControllerBase.eErrorCode.FILE_BROKEN, SaveLoad.GetErrorCode());
    }

    [Fact]
    public void SaveThatCannotBeWrittenIsReportedAndTheQueueGoesOn()
    {
        string path = NewDataPath();
        // A directory named file01.bin stands where the save file should go, so the write must
        // fail.
        Directory.CreateDirectory(Path.Combine(path, "file01.bin"));
        SaveLoad.Create();
        int saveResult = 99;
        // The save is queued first and the load behind it; the Pump inside Load runs both.
        SaveLoad.Save(SaveLoad.GetGameFileName(), () => new byte[] { 1 }, r => saveResult = r);
        var (_, result) = Load("file21.bin");

        // The failed write reports UNKNOWN, and the queued load still runs and reports NO_FILE.
        Assert.Equal((int)SaveLoadControllerBase.eErrorCode.UNKNOWN, saveResult);
        Assert.Equal((int)SaveLoadControllerBase.eErrorCode.NO_FILE, result);
        Assert.False(SaveLoad.IsWorking());
    }
}
