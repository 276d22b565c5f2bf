/*
 * Drives several parts of the game through the Play harness and checks what each leaves in
 * Play.Log, in component state or in files under Application.dataPath: the video panel, the
 * spin-table JSON writer, the highlight and damage-table loaders with the screenshot key, and the
 * SDK managers' editor branch. Every test begins with Play.Fresh() and then issues script commands
 * through Play.Do, such as clicks on a named method, waits in seconds, key presses and
 * pause/resume. Members the tests cannot reach directly are set or invoked by reflection, with
 * Call for parameterless methods.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Video;
using Xunit;
using ZalreLia;
using ZalreLia.CPPHelper;
using ZalreLia.Location;
using ZalreLia.Utilities;

public class RemainingPartsTests
{
    /// <summary>
    /// Finds the method by name among public and non-public instance methods and invokes it with no
    /// arguments, so it only fits parameterless methods; a wrong name makes GetMethod return null
    /// and the Invoke call then throws NullReferenceException.
    /// </summary>
    static void Call(object target, string method)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, null);
    }

    [Fact]
    public void VideoPanelPreparesPlaysSkipsAndEnds()
    {
        Play.Fresh();
        Directory.CreateDirectory(Application.dataPath + "/Videos");
        // Sixteen zero bytes make intro.mp4 exist while missing.mp4 does not, so the two LoadVideo
        // calls below differ in whether the file is there.
        File.WriteAllBytes(Application.dataPath + "/Videos/intro.mp4", new byte[16]);
        VideoController vc = UnityEngine.Object.FindObjectOfType<VideoController>();
        Play.Do("click VideoController.LoadVideo missing.mp4", "wait 0.2");
        Assert.Contains("Videoplayer Error->Cannot read file", Play.Log.ToString());
        Play.Do("click VideoController.LoadVideo intro.mp4", "wait 0.2", "click VideoController.PlayVideo", "wait 0.2");
        Assert.True(vc.IsPlaying);
        Assert.True(vc.skipBtn.activeSelf);
        // An ordinary clip has one audio track, index 0.
        Play.Do("click VideoController.Mute");
        Assert.True(vc.video.GetDirectAudioMute(0));
        Play.Do("click VideoController.OnSkip");
        // Skipping shows the Preloader at once (scale one) and hides it again within the next 0.2
        // s (scale zero), after which playback has stopped and the skip button is hidden.
        Assert.Equal(Vector3.one, Preloader.Inst.transform.localScale);
        Play.Do("wait 0.2");
        Assert.Equal(Vector3.zero, Preloader.Inst.transform.localScale);
        Assert.False(vc.IsPlaying);
        Assert.False(vc.skipBtn.activeSelf);
        // After the speed increase, a new PlayVideo runs through to IsDone within the 3 s wait.
        Play.Do("click VideoController.IncrementPlayBackSpeed", "click VideoController.PlayVideo", "wait 3");
        Assert.True(vc.IsDone);
        Play.Do("click VideoController.OnBack");
        // OnBack hides the panel by disabling its Canvas, so the component is still there to be
        // checked.
        Assert.False(vc.GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void JsonCreaterWritesTheSpinTableItReadsBack()
    {
        Play.Fresh();
        // The writer works on this copy under Application.dataPath; the table shipped in the test
        // output folder overwrites any file an earlier run left there.
        string file = Application.dataPath + "/Resources/SeldeTroData/game_variable_api_files/cdn_files/SpinData.json";
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources/SeldeTroData/game_variable_api_files/cdn_files/SpinData.json"), file, true);
        RemoteData data = ScriptableObject.CreateInstance<RemoteData>();
        data.spinInfo = new SpinInfo();
        JsonCreater creater = new GameObject("JsonCreater").AddComponent<JsonCreater>();
        // The private data field is filled by reflection before the next frame, so by the end of
        // the 0.1 s wait the component has read the eight-entry table into it.
        typeof(JsonCreater).GetField("data", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(creater, data);
        Play.Do("wait 0.1");
        Assert.Equal(8, data.spinInfo.SpinWheelData.Count);
        Call(creater, "Create");
        SpinInfo written = JsonUtility.FromJson<SpinInfo>(File.ReadAllText(file));
        // Create writes each entry's RewardType as the ItemName in the file, in the same order.
        Assert.Equal(data.spinInfo.SpinWheelData.Select(s => s.RewardType.ToString()), written.SpinWheelData.Select(s => s.ItemName));
        Call(creater, "deserialize");
        // A second read leaves the list at eight entries rather than adding to it.
        Assert.Equal(8, data.spinInfo.SpinWheelData.Count);
    }

    [Fact]
    public void EditorToolsSaveAndLoadTheirFiles()
    {
        Play.Fresh();
        Tags tags = new Tags();
        tags.tagNames.Add("coin");
        tags.instanceID.Add(7);
        // Save then Load must round-trip both parallel lists, the tag names and the instance ids.
        HighlightData.Save(tags);
        Tags loaded = new Tags();
        HighlightData.Load(loaded);
        Assert.Equal(new[] { "coin" }, loaded.tagNames);
        Assert.Equal(new[] { 7 }, loaded.instanceID);

        // A built player has no Assets folder beside it: the tables come from the game's resources.
        GameObject go = new GameObject("DamageValues");
        Load_LS_DamageLevelAmount loader = go.AddComponent<Load_LS_DamageLevelAmount>();
        loader.ls_DP = go.AddComponent<LS_DamagePower>();
        Play.Do("wait 0.1");
        loader.display();
        Assert.Contains("level : 5 Amount : 5", Play.Log.ToString());
        Assert.Contains("level : 1 Amount : 1 Benchmark : low", Play.Log.ToString());

        Play.Do("key C");
        byte[] shot = File.ReadAllBytes(Application.dataPath + "/Screen/Demo0.jpeg");
        // Key C must have written Screen/Demo0.jpeg under Application.dataPath; only its first
        // byte is compared.
        Assert.Equal(0x89, shot[0]);
    }

    [Fact]
    public void SdkPiecesStartAndAnswerOnTheEditorBranch()
    {
        Play.Fresh();
        Assert.Contains("FileName: rg_game_info", Play.Log.ToString());
        ZalreLiaManager.Initialize();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<ZalreLiaCPPManager>());
        // The log length is kept so only the output of the pause and resume is searched for
        // exceptions.
        int at = Play.Log.ToString().Length;
        Play.Do("pause", "resume");
        Assert.DoesNotContain("[Exception]", Play.Log.ToString().Substring(at));

        RGLocationManager.Initialize();
        Assert.NotNull(GameObject.Find("RGLocationManager"));
        Assert.Equal(0, RGLocationManager.GetUserLocation().latitude);
        // On the editor branch the location manager reports latitude 0 and both permission and
        // service as available.
        Assert.True(RGLocationManager.IsLocationPermissionGranted() && RGLocationManager.IsLocationServiceEnabled());
        bool? answered = null;
        RGLocationManager.AskForLocationPermissionAndService(new LocationPopupParams(), (service, permission) => answered = service && permission);
        // The callback has already run when AskForLocationPermissionAndService returns, with both
        // flags true, so answered is true rather than null.
        Assert.True(answered);

        ZalreLiaCloudPref.Initialize();
        Assert.IsType<ZalreLiaCloudPref>(PluginsCloudPref.instance);
        Assert.Equal("Unity Editor", DeviceInfoUnityEditor.Initialize().GetDeviceManufacturer());
    }
}
