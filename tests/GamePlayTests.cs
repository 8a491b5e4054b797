/*
 * Drives the game's play scene frame by frame through UnityHost and checks it with xUnit facts:
 * the pause menu, touch-drag looking and stun, animals and the bear, damage and health packs, the
 * missile strike, seasonal scenery, explosions and the weighted bonus draw. A fact that needs a
 * starting state writes PlayerPrefs before opening the scenes. It then feeds input with
 * SetTouches, PressKey, Collide or SendMessage, or sets static flags such as
 * GamePlayController.isOver and Animal.Alert directly. Time advances with Frame or Run, where
 * Run(s) is round(s × 30) frames, so Run(3.1f) is 93 frames of 1/30 s.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Effects;
using Xunit;

public class GamePlayTests : GameTest
{
    static void OpenGamePlay()
    {
        Open(Scenes.Menu);
        Open(Scenes.GamePlay);
    }

    /// <summary>
    /// Throws NullReferenceException if no active object named Player is in the scene, because
    /// GameObject.Find then gives null.
    /// </summary>
    static Transform Player => GameObject.Find("Player").transform;

    // The angle of a rotation, in degrees.
    static float Angle(Quaternion q) => (float)(2 * Math.Acos(Math.Min(1, Math.Abs(q.w))) * 180 / Math.PI);

    /// <summary>
    /// Touches must be set again before every frame because Frame clears them at its end; the ten
    /// Moved frames step evenly along the line, so a drag from (100,300) to (400,300) passes 130,
    /// 160 … 400 in x.
    /// </summary>
    static void Drag(Vector2 from, Vector2 to)
    {
        UnityHost.SetTouches(new Touch { phase = TouchPhase.Began, position = from });
        UnityHost.Frame();
        for (int i = 1; i <= 10; i++)
        {
            UnityHost.SetTouches(new Touch { phase = TouchPhase.Moved, position = Vector2.Lerp(from, to, i / 10f) });
            UnityHost.Frame();
        }
    }

    [Fact]
    public void PauseMenuResumesReplaysGoesToTheMenuAndSetsSensitivity()
    {
        OpenGamePlay();
        var game = Find<GamePlayController>();
        Assert.Null(Find<PauseMenu>());
        // Pausing is expected to set timeScale to 0 and to create the pause menu, which did not
        // exist before.
        game.setPauseStatus(true);
        Assert.Equal(0f, Time.timeScale);
        Find<PauseMenu>().setValue(0.8f);
        Assert.Equal(0.8f, Find<MouseLooking>().sensitivityY);
        Find<PauseMenu>().ClickButton("resume");
        // The resume click is checked only after a frame, so its effect may land at the end of
        // that frame.
        UnityHost.Frame();
        Assert.False(game.getPauseStatus());
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find<PauseMenu>());

        game.setPauseStatus(true);
        Find<PauseMenu>().ClickButton("replay");
        // 15 frames give the replay enough time whether the reload happens at the end of a frame
        // or as an async load, which needs four frames.
        UnityHost.Run(0.5f);
        Assert.NotSame(game, Find<GamePlayController>());
        Assert.Equal(Scenes.GamePlay, UnityHost.LoadedScene);
        // The 0.8 was set through sensitivityY before the reload and is read back through
        // sensitivityX, so the value must persist across the reload and reach both axes.
        Assert.Equal(0.8f, Find<MouseLooking>().sensitivityX);
        Find<GamePlayController>().setPauseStatus(true);
        Assert.Equal(0.8f, Find<PauseMenu>().SensitivitySlider.value);
        Find<PauseMenu>().ClickButton("main");
        UnityHost.Frame();
        Assert.Equal(Scenes.Menu, UnityHost.LoadedScene);
    }

    [Fact]
    public void SensitivityPopupUnpausesTheGame()
    {
        Open(Scenes.Menu);
        // The popup prefab is read while the menu is loaded, because Find searches only the
        // objects of the loaded scene.
        var prefab = Find<GameController>().popup;
        Open(Scenes.GamePlay);
        Find<GamePlayController>().setPauseStatus(true);
        // Instantiating outside a scene build makes UnityHost run Awake and OnEnable on the copy
        // at once, so the popup is ready to use.
        var popup = UnityEngine.Object.Instantiate(prefab).GetComponent<PopUp>();
        popup.setPopUp("Sensitivity", "Set it in the pause menu", "OK", "sens");
        popup.PopUpAction();
        Assert.False(Find<GamePlayController>().getPauseStatus());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DragTurnsTheViewWithPitchClampedAndStunDecays()
    {
        OpenGamePlay();
        Drag(new Vector2(100, 300), new Vector2(400, 300));
        var turned = Player.localRotation;
        Assert.True(Angle(turned) > 1, "yaw " + turned);
        // A vertical drag of 100000 pixels pushes the pitch far past any limit; the total angle,
        // yaw included, must still end between 55 and 75 degrees.
        Drag(new Vector2(100, 300), new Vector2(100, 300 + 100000));
        Assert.InRange(Angle(Player.localRotation), 55, 75);
        var still = Player.localRotation;
        // The float 20 reaches Stun through SendMessage; Run(3) then gives 90 frames for the view
        // to settle back toward its rotation before the stun.
        Player.gameObject.SendMessage("Stun", 20f);
        UnityHost.Frame();
        float stunned = Angle(Player.localRotation);
        UnityHost.Run(3);
        Assert.True(Math.Abs(Angle(Player.localRotation) - Angle(still)) < Math.Abs(stunned - Angle(still)));

        // With the game over, a drag must leave the rotation exactly as it was.
        GamePlayController.isOver = true;
        var over = Player.localRotation;
        Drag(new Vector2(100, 300), new Vector2(600, 300));
        Assert.Equal(over, Player.localRotation);
    }

    [Fact]
    public void AnimalsWanderFleeAndABearsChargeEndsTheGame()
    {
        OpenGamePlay();
        var deer = GameObject.Find("Deer");
        // 210 frames of wandering; (20,0,20) is the point the deer must have moved away from.
        UnityHost.Run(7);
        Assert.True(Vector3.Distance(new Vector3(20, 0, 20), deer.transform.position) > 0.5f);
        Assert.Contains(deer.GetComponent<Animation>().playing, new[] { "walk", "idle", "graze" });
        var animal = deer.GetComponent<Animal>();
        Assert.Contains(animal.Skin.materials[0], animal.Mats);

        Animal.Alert = true;
        UnityHost.Run(1);
        Assert.Equal("run", deer.GetComponent<Animation>().playing);
        Assert.InRange(deer.GetComponent<NavMeshAgent>().speed, 2.5f, 3.5f);
        var bear = GameObject.Find("Bear").GetComponent<Animation>();
        bool attacked = false;
        // At most 1200 frames (40 s) of play; the loop stops early once the scene changes, and
        // bear then compares equal to null because its object was destroyed.
        for (int i = 0; i < 40 * 30 && UnityHost.LoadedScene == Scenes.GamePlay; i++)
        {
            attacked |= bear != null && bear.playing == "attack";
            UnityHost.Frame();
        }
        Assert.True(attacked);
        // One more frame lets a scene switch that is still pending take effect.
        UnityHost.Frame();
        Assert.Equal(Scenes.Menu, UnityHost.LoadedScene);
        Assert.Equal("GameOver", PlayerPrefs.GetString("GameStatus"));
        Assert.NotNull(Find<GameOver>());
    }

    [Fact]
    public void BulletsHurtAHealthPackHealsAndNoHealthEndsTheGame()
    {
        PlayerPrefs.SetInt("Healthpack", 1);
        OpenGamePlay();
        var damage = Find<PlayerDamageController>();
        var bullet = GameObject.Find("EnemyBullet");
        // Six bullet hits plus a crate hit must leave the bar at 0.4, so each bullet takes 0.1 and
        // the crate nothing.
        for (int i = 0; i < 6; i++) UnityHost.Collide(Player.gameObject, bullet);
        UnityHost.Collide(Player.gameObject, GameObject.Find("Crate"));
        UnityHost.Frame();
        Assert.Equal(0.4f, damage.HealthBar.fillAmount, 3);
        Assert.True(damage.HP.activeSelf);
        damage.ResetPlayerHealth();
        UnityHost.Frame();
        Assert.Equal(1f, damage.HealthBar.fillAmount);
        Assert.Equal(0, PlayerPrefs.GetInt("Healthpack"));
        Assert.False(damage.HP.activeSelf);
        damage.ResetPlayerHealth();
        // After a reset to full health, 11 hits go past the 10 that would bring health to 0; the
        // game must be over at once, and the menu loads after the next frame.
        for (int i = 0; i < 11; i++) UnityHost.Collide(Player.gameObject, bullet);
        Assert.True(GamePlayController.isOver);
        UnityHost.Frame();
        Assert.Equal(Scenes.Menu, UnityHost.LoadedScene);
    }

    [Fact]
    public void MissileStrikeKillsTheEnemiesAndBlastsAtTheFiringPosition()
    {
        PlayerPrefs.SetInt("Missile", 2);
        OpenGamePlay();
        var damage = Find<PlayerDamageController>();
        Assert.Equal("2", damage.Missile.text);
        Assert.Equal(GameObject.Find("Enemy").GetComponent<Enemy_Controller>(), Find<EnemyBodyCollision>().EC);
        Find<FPSInputControllerMobile>().tempo = 1;
        damage.MissileShoot();
        UnityHost.Frame();
        Assert.Equal("1", damage.Missile.text);
        Assert.False(damage.MissileButton.interactable);
        // 93 frames let the missile strike play out: the button is usable again and the enemy is
        // gone.
        UnityHost.Run(3.1f);
        Assert.True(damage.MissileButton.interactable);
        Assert.Null(GameObject.Find("Enemy"));
        var blast = GameObject.Find("Blast(Clone)");
        Assert.Equal(damage.BlastPos[1].position, blast.transform.position);
        // Another 93 frames, and the blast copy is expected to have been destroyed.
        UnityHost.Run(3.1f);
        Assert.Null(GameObject.Find("Blast(Clone)"));
    }

    [Fact]
    public void SceneryFollowsTheSeasonAndKeysStepTheSkybox()
    {
        PlayerPrefs.SetString("GPSeason", "Autumn");
        OpenGamePlay();
        var scenery = Find<SceneManager>();
        // Only the third season object is active for Autumn.
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(scenery.SeasonsObject, o => o.activeSelf));
        Assert.Equal("AutumnDuskSky", RenderSettings.skybox.name);
        // Alpha2 leaves the sky as it is, each Alpha1 moves one sky forward, and a press at the
        // last sky, SpringSky, stays there rather than wrapping around.
        foreach (var (key, sky) in new[] { (KeyCode.Alpha2, "AutumnDuskSky"), (KeyCode.Alpha1, "AutumnSky"), (KeyCode.Alpha1, "SnowDuskSky"), (KeyCode.Alpha1, "SnowSky"), (KeyCode.Alpha1, "SpringDuskSky"), (KeyCode.Alpha1, "SpringSky"), (KeyCode.Alpha1, "SpringSky") })
        {
            UnityHost.PressKey(key);
            UnityHost.Frame();
            Assert.Equal(sky, RenderSettings.skybox.name);
        }
    }

    class DamageProbe : MonoBehaviour
    {
        public int received;
        /// <summary>
        /// Receives the Dg message sent by the blast and adds up the damage it brings.
        /// </summary>
        void Dg(int damage) => received += damage;
    }

    [Fact]
    public void ExplosionPushesBodiesInRangeAndSendsDamage()
    {
        OpenGamePlay();
        var crate = GameObject.Find("Crate");
        var probe = crate.AddComponent<DamageProbe>();
        // The blast is placed 3 units along +x from the crate, so a push away from the blast gives
        // the crate a negative x velocity.
        UnityEngine.Object.Instantiate(Find<PlayerDamageController>().Blast, crate.transform.position + new Vector3(3, 0, 0), Quaternion.identity);
        UnityHost.Frame();
        // No damage yet after the first frame; the 50 arrives on the second, while the player,
        // farther away, is expected not to be pushed at all.
        Assert.Equal(0, probe.received);
        UnityHost.Frame();
        Assert.Equal(50, probe.received);
        Assert.True(crate.GetComponent<Rigidbody>().velocity.x < 0);
        Assert.Equal(Vector3.zero, Player.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void WeightedBonusSortsItemsAndDrawsByTheirChances()
    {
        var items = new[] { new BonusItem { ID = 1, ProbabilityPercent = 10 }, new BonusItem { ID = 2, ProbabilityPercent = 60 }, new BonusItem { ID = 3, ProbabilityPercent = 30 } };
        int index = ProbabilityController.ChoiceRandom(items);
        // ChoiceRandom sorts the items in place from the highest chance down: 60, 30, 10 gives IDs
        // 2, 3, 1.
        Assert.Equal(new[] { 2, 3, 1 }, Array.ConvertAll(items, i => i.ID));
        Assert.InRange(index, 0, 2);
        // With chances 1 and 0, the first index must always come out.
        Assert.Equal(0, ProbabilityController.GetRandom(new[] { 1f, 0f }));
        int second = 0;
        for (int i = 0; i < 4000; i++) second += ProbabilityController.GetRandom(new[] { 0.1f, 0.3f });
        // The range 0.7 to 0.8 brackets 0.3 / (0.1 + 0.3) = 0.75, the expected share of index 1
        // over 4000 draws.
        Assert.InRange(second / 4000f, 0.7f, 0.8f);
        // Chances adding up to 1.2 must throw; Assert.Throws<Exception> passes only for exactly
        // System.Exception, not for a subclass.
        Assert.Throws<Exception>(() => ProbabilityController.GetRandom(new[] { 0.6f, 0.6f }));
    }
}
