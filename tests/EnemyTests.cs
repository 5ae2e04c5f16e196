using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void Explore()
    {
        using (var s = new Session(() => { Session.TutorialDone(); PreferenceManager.setLevelNumber(3); PreferenceManager.setSelectedLevelNumber(3); }))
        {
            s.Run("wait 1");
            var t0 = System.Diagnostics.Stopwatch.StartNew();
            Application.LoadLevel("Level3");
            s.Run("wait 0.1");
            System.IO.File.WriteAllText("/tmp/explore/c.txt", "objs " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length + " colliders " + Object.FindObjectsOfType<Collider>().Length + " build " + t0.ElapsedMilliseconds);
            t0.Restart();
            string o = s.Run("wait 1");
            System.IO.File.WriteAllText("/tmp/explore/a.txt", o + "\nLOAD " + t0.ElapsedMilliseconds);
            var sp = Object.FindObjectOfType<EnemySpawnManager>();
            sp.startSpawning();
            sp.StopSpawn();
            t0.Restart();
            string log = "";
            for (int i = 0; i < 0; i++)
            {
                s.Run("wait 0.1");
                var alive = GameObject.FindGameObjectsWithTag("enemy").Select(g => g.GetComponent<EnemyScript>()).Where(e => e != null && e.health > 0).ToList();
                log += Time.time.ToString("0.0") + " " + alive.Count + " rem=" + LMC.g_enemyUnitsRemaining + " " + string.Join(",", alive.Select(e => e.name + e.transform.position)) + "\n";
                if (i % 20 == 19) foreach (var e in alive) e.setDamage(1000);
                if (Constants.hasGameplayStopped) { log += "STOPPED\n"; break; }
            }
            System.IO.File.WriteAllText("/tmp/explore/b.txt", log + "\nTIME " + t0.ElapsedMilliseconds + "\n" + s.Output);
        }
    }
}
