using Host;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class LevelTests
{
    readonly ITestOutputHelper log;
    public LevelTests(ITestOutputHelper log) { this.log = log; }

    [Fact]
    public void Debug()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            var sw = System.Diagnostics.Stopwatch.StartNew();
            s.Run("wait 9");
            log.WriteLine("menus " + sw.ElapsedMilliseconds); sw.Restart();
            s.Run("tap Play", "wait 1");
            log.WriteLine("load " + sw.ElapsedMilliseconds); sw.Restart();
            s.Run("wait 3");
            log.WriteLine("level 3s " + sw.ElapsedMilliseconds + " objs " + Object.FindObjectsOfType<GameObject>().Length + " comps " + Object.FindObjectsOfType<Component>().Length + " cols " + Object.FindObjectsOfType<Collider>().Length); sw.Restart();
            var eng = typeof(Engine);
            var bf = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
            var phys = typeof(Physics).GetMethod("Simulate", bf);
            var bc = eng.GetMethod("Broadcast", bf);
            foreach (var m in new[] { "FixedUpdate", "Update", "LateUpdate", "OnGUI" })
            {
                sw.Restart(); for (int k = 0; k < 10; k++) bc.Invoke(null, new object[] { m }); log.WriteLine(m + " " + sw.ElapsedMilliseconds);
            }
            sw.Restart(); for (int k = 0; k < 10; k++) phys.Invoke(null, new object[] { 0.03f }); log.WriteLine("phys " + sw.ElapsedMilliseconds);
            sw.Restart(); for (int k = 0; k < 10; k++) eng.GetMethod("RunCoroutines", bf).Invoke(null, new object[] { false }); log.WriteLine("co " + sw.ElapsedMilliseconds);
            sw.Restart(); for (int k = 0; k < 10; k++) eng.GetMethod("RunCoroutines", bf).Invoke(null, new object[] { true }); log.WriteLine("coend " + sw.ElapsedMilliseconds);
            sw.Restart(); for (int k = 0; k < 10; k++) eng.GetMethod("RunInvokes", bf).Invoke(null, null); log.WriteLine("inv " + sw.ElapsedMilliseconds);
            sw.Restart(); for (int k = 0; k < 10; k++) PlayerPrefs.Save(); log.WriteLine("prefs " + sw.ElapsedMilliseconds);
            for (int i = 0; i < 0; i++)
            {
                s.Run("wait 0.5");
                var p = Scenes.FindAny("FirstPersonController").transform;
                var c = Scenes.FindAny("Main Camera").transform;
                log.WriteLine(Time.time + " p " + p.position + " " + p.eulerAngles + " cam " + c.position + " " + c.eulerAngles + " " + c.localEulerAngles);
            }
        }
    }
}
