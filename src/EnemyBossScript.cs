/*
 * Boss enemy that reuses the base enemy's spawn, damage and firing logic. It swaps its model for a
 * blast object and particles when it dies. Five seconds after death it tells the HUD the level is
 * complete. onBossSpawn must run before combat so the visuals are back in their live state.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class EnemyBossScript : EnemyScript
{
    public ParticleSystem particles;
    public GameObject blastAnimObject;
    public GameObject model;

    const float animZ = 1f;
    const float speed = 200;

    public AudioSource fireSound;

    /// <summary>
    /// Spawns through the base with pTUnit false, then stops the particles, hides the blast object
    /// and shows the model again, undoing the swap a previous death made.
    /// </summary>
    public void onBossSpawn(float pHealth, float pStopDistace, Transform exitTransform)
    {
        onSpawn(pHealth, pStopDistace, false, exitTransform);
        Methods.playParticles(particles, false);
        blastAnimObject.SetActive(false);
        model.SetActive(true);
    }

    public override void OnGunFired()
    {
        base.OnGunFired();

        // The preference flag limits the new-unit name assignment to the first time any boss
        // fires.
        if (!PreferenceManager.IsEnemey7)
        {
            PreferenceManager.IsEnemey7 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();

            Constants.NEW_UNIT_NAME = "Enemy Boss Tank";
        }


    }


    /// <summary>
    /// Uses the hud field that the base spawn looks up by tag, so it depends on onBossSpawn having
    /// run.
    /// </summary>
    void lvlComplete()
    {
        hud.player.hideGuns();
        hud.resetPowers();
        hud.lvlComplete();

    }

    /// <summary>
    /// Left empty, so the base override does not run: isBattleStarts stays unchanged and patrol
    /// movement is not stopped.
    /// </summary>
    public override void OnStartingFire()
    {
    }

    public override void playDeathAnimation()
    {
        base.playDeathAnimation();
        Constants.total_kill++;
        if(PreferenceManager.getGameTutorialShowin())
        {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + PreferenceManager.getLevelNumber() + ":Enemy" + Constants.total_kill);
        }
        Methods.playParticles(particles, true);
        model.SetActive(false);
        blastAnimObject.SetActive(true);
        // Adds a random bonus to the shared kill bonus, larger than the commando's 8 to 12 range.
        Constants.killBonus += Methods.getRandomNumber(26, 29);
        GameAnalytics.NewDesignEvent("Level" + PreferenceManager.getLevelNumber() + ":BossKiled");
        // Gives the blast effect five seconds before the level-complete sequence starts.
        Invoke("lvlComplete", 5);

    }

}
