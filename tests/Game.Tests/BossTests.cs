/*
 * Runs the boss fight frame by frame and checks the HP gauge, the phase counter, the blink state
 * and the bullet pattern of each of the seven phases. Each test starts the fight with ship 0 made
 * untouchable. Phase ends are forced by setting the gauge to 1 and dealing 2 damage. Bullets are
 * then read from the depth children of BossBulletsLayer. Some checks run in the same frame as the
 * damage call and others only after a Wait, so the order of Wait calls decides what state each
 * assertion sees.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;
using Xunit;

namespace Game.Tests {

    /// <summary>
    /// Each test gets a fresh boot from the GameTest constructor, so every fight starts from the
    /// title flow.
    /// </summary>
    public class BossTests : GameTest {
        /// <summary>
        /// Both properties call Find on every access, so they resolve against whatever scene is
        /// loaded at that moment.
        /// </summary>
        static BossControl Boss => Find<BossControl>("Boss");
        static BossHPGageControl Gauge => Find<BossHPGageControl>("HpGage");

        // Starts the fight with ship 0, whose collider is turned off so that no hit ends the test.
        static void Fight() {
            StartFight(0);
            Find("Player_0(Clone)").GetComponent<CircleCollider2D>().enabled = false;
        }

        // Drops the current phase's HP below zero and waits out the 4 s blink, and the 1 s break
        // that a spell phase adds before the next phase starts.
        static void NextPhase() {
            // Setting 1 and dealing 2 leaves -1. Reaching exactly 0 does not end a phase, as the
            // second test shows.
            Gauge.SetBossHp(1);
            GlobalMethod.global.DamageBoss(2);
            // The same 305 frames are waited after every phase, so on return the next phase's
            // pattern is already running.
            Wait(305);
        }

        static List<GameObject> Bullets(string layer, string name) {
            // Only active clones are returned, so bullets that were destroyed or deactivated drop
            // out of the count.
            return Children("BossBulletsLayer/" + layer, name + "(Clone)");
        }

        static Color Tint(GameObject star) {
            // The tint sits on the child named Image, not on the bullet's root object.
            return star.transform.Find("Image").GetComponent<Image>().color;
        }

        // A second spiral fired alongside would put a twin on every star.
        static void AssertOneSpiral(List<GameObject> stars) {
            // If no two stars share an exact position, the distinct count equals the list count.
            Assert.Equal(stars.Count, stars.Select(star => star.transform.position).Distinct().Count());
        }

        [Fact]
        public void BulletsLowerTheGaugeAndAPhaseEndsWithBlinkBurstsAndTheNextPhase() {
            Fight();
            Keys(KeyCode.Z);
            WaitUntil(() => Find<Image>("HpGage").fillAmount < 1, 120);
            Keys();
            Wait(60);
            // childCount takes every child of Depth2, active or not, as the reference count for
            // the BulletDelete check below.
            int stars = Find("BossBulletsLayer/Depth2").transform.childCount;
            Assert.True(stars > 0);

            Gauge.SetBossHp(1);
            GlobalMethod.global.DamageBoss(2);
            // The phase counter and the blink start in the same call as the damage. The bullet
            // cleanup needs one more frame.
            Assert.True(Boss.isInvisible);
            Assert.Equal(1, Boss.curMagiaNum);
            // Ending a phase turns each boss bullet into one BulletDelete, so the two counts
            // match.
            Assert.Equal(stars, Bullets("Depth2", "BulletDelete").Count);
            Wait(1);
            Assert.Null(Find("SmallStar(Clone)"));
            Assert.Null(Boss.GetComponent<Magia_0>());
            // The next phase starts with a full 3000 HP gauge, and the boss image is fully
            // transparent while it blinks.
            Assert.Equal(3000f, Gauge.GetBossHp());
            Assert.Equal(1f, Find<Image>("HpGage").fillAmount);
            Assert.Equal(0f, Find<Image>("Boss/Image").color.a);
            // 126 frames after the kill, the icon of phase 0 has been removed.
            Wait(125);
            Assert.Null(Find("MagiaIcon_0"));
            // After 246 frames in all, the blink is over and the image is opaque again.
            Wait(120);
            Assert.False(Boss.isInvisible);
            Assert.Equal(1f, Find<Image>("Boss/Image").color.a);

            // 3001 damage against 3000 HP ends phase 1 without touching the gauge. The next phase
            // switches both sprites to standing_1.
            GlobalMethod.global.DamageBoss(3001);
            Wait(1);
            Assert.Equal(1, Played("BreakSE(Clone)"));
            Assert.Equal("standing_1", Find<Image>("Boss/Image").sprite.name);
            Assert.Equal("standing_1", Find<Image>("Caractor").sprite.name);
            Assert.NotNull(Boss.GetComponent<Magia_1>());
            // Magia_1 is present right after the break and is replaced by Magia_2 60 frames later.
            Wait(60);
            Assert.NotNull(Boss.GetComponent<Magia_2>());
            Assert.Null(Boss.GetComponent<Magia_1>());
        }

        [Fact]
        public void HpOfExactlyZeroDoesNotEndThePhaseAndNoDamageCountsWhileTheBossBlinks() {
            Fight();
            Gauge.SetBossHp(2);
            // 2 minus 2 leaves exactly 0, which keeps phase 0 running and the boss solid.
            GlobalMethod.global.DamageBoss(2);
            Assert.Equal(0f, Gauge.GetBossHp());
            Assert.Equal(0, Boss.curMagiaNum);
            Assert.False(Boss.isInvisible);

            GlobalMethod.global.DamageBoss(1);
            Wait(1);
            Assert.Equal(1, Boss.curMagiaNum);
            // While blinking, 100 damage is ignored and the gauge stays at 3000. After 241 frames,
            // the same hit leaves 2900.
            GlobalMethod.global.DamageBoss(100);
            Assert.Equal(3000f, Gauge.GetBossHp());
            Wait(240);
            GlobalMethod.global.DamageBoss(100);
            Assert.Equal(2900f, Gauge.GetBossHp());
        }

        [Fact]
        public void EachOfTheSevenPhasesFiresItsPattern() {
            Fight();
            Wait(150);
            GameObject small = Bullets("Depth2", "SmallStar")[0];
            // The small stars of phase 0 carry the color (1, 200/255, 0).
            Assert.Equal((1f, 200f / 255f, 0f), (Tint(small).r, Tint(small).g, Tint(small).b));
            Assert.Equal(0, Bullets("Depth2", "BigStar").Count % 3);
            Assert.NotEmpty(Bullets("Depth2", "BigStar"));
            // A destroyed Unity object compares equal to null, so this waits until the first small
            // star is gone.
            WaitUntil(() => small == null, 300);

            NextPhase();
            // The boss sits at y 350 in phases 1 and 3 and at y 560 in phase 2.
            Assert.Equal(350f, Find("Boss").transform.position.y);
            Assert.Equal(0, Bullets("Depth2", "SmallStar").Count % 6);
            Assert.NotEmpty(Bullets("Depth2", "SmallStar"));
            AssertOneSpiral(Bullets("Depth2", "SmallStar"));

            NextPhase();
            Assert.Equal(560f, Find("Boss").transform.position.y);
            Assert.Equal(3, Bullets("Depth2", "BigStarBurst").Count);
            WaitUntil(() => Bullets("Depth2", "SmallStar").Count >= 8, 300);
            Assert.Equal(200f / 255f, Tint(Bullets("Depth2", "SmallStar")[0]).g, 3);

            NextPhase();
            Assert.Equal(350f, Find("Boss").transform.position.y);
            Assert.Equal(0.2f, Tint(Bullets("Depth0", "SmallStarBurst")[0]).a, 3);
            AssertOneSpiral(Bullets("Depth0", "SmallStarBurst"));
            WaitUntil(() => Bullets("Depth2", "VerySmallStar").Count >= 8, 300);

            NextPhase();
            float top = Find("Boss").transform.position.y;
            // A StarFall bullet must appear more than 1 unit below the boss's height in phase 4.
            WaitUntil(() => Bullets("Depth0", "StarFall").Exists(star => star.transform.position.y < top - 1), 120);

            NextPhase();
            // All 400 dust stars must exist before each of them gets a MoveDust component.
            WaitUntil(() => Bullets("Depth0", "DustStar").Count == 400, 400);
            WaitUntil(() => Bullets("Depth0", "DustStar").TrueForAll(star => star.GetComponent<MoveDust>() != null), 120);

            NextPhase();
            Assert.Equal(198f / 255f, Find<Image>("CherryBlossomBackground/Cherry").color.a, 3);
            Assert.NotEmpty(Bullets("Depth0", "CherryBullet"));
            WaitUntil(() => Bullets("Depth0", "CherryBlossomBurst").Count > 0, 100);
            // 2800 is 40% of the 7000 HP of phase 6, which is where the lasers appear.
            Gauge.SetBossHp(2800);
            Wait(2);
            Transform laser = Find("BossBulletsLayer/Depth2/BlossomLaser(Clone)").transform;
            Assert.Equal(-40f, laser.eulerAngles.z);
            // The laser starts at -40 degrees, reaches an x scale of about 1.5 after 33 frames,
            // turns to 0 after about 433 frames, and is gone within 40 frames more.
            Wait(31);
            Assert.Equal(1.5f, laser.localScale.x, 1);
            Wait(400);
            Assert.Equal(0f, laser.eulerAngles.z, 1);
            WaitUntil(() => Find("BlossomLaser(Clone)") == null, 40);
        }

        [Fact]
        public void Phase6AddsBurstsBelow70PercentAndSweepsLasersFrom40Percent() {
            Fight();
            // Six phase ends reach phase 6, the last one.
            for (int i = 0; i < 6; i++) NextPhase();
            WaitUntil(() => Bullets("Depth0", "CherryBlossomBurst").Count == 3, 100);
            // 0.71 × 7000 = 4970 is above 70%, so there are still 3 bursts.
            Gauge.SetBossHp(0.71f * 7000);
            Wait(120);
            Assert.Equal(3, Bullets("Depth0", "CherryBlossomBurst").Count);
            // 0.41 × 7000 = 2870 is below 70% but above 40%. The bursts grow to 5 without a laser,
            // and the laser comes only at 2800.
            Gauge.SetBossHp(0.41f * 7000);
            WaitUntil(() => Bullets("Depth0", "CherryBlossomBurst").Count == 5, 200);
            Assert.Null(Find("BlossomLaser(Clone)"));
            Gauge.SetBossHp(2800);
            Wait(2);
            Assert.NotNull(Find("BlossomLaser(Clone)"));
        }

        [Fact]
        public void TheLastPhaseEndsInAnExplosionAndZPressedAnewOpensTheShipsStory() {
            Fight();
            for (int i = 0; i < 6; i++) NextPhase();
            // Z is held down through the final kill so that the test can show a fresh press is
            // needed later.
            Keys(KeyCode.Z);
            Wait(1);
            // Break sounds from the earlier phases are counted first, so that only those of the
            // final kill are checked.
            int breaks = Played("BreakSE(Clone)");
            Gauge.SetBossHp(1);
            GlobalMethod.global.DamageBoss(2);
            // Play stops in the kill frame itself. Two more break sounds and a DeleteEffect under
            // PlayerLayer follow.
            Assert.False(GlobalMethod.global.isPlaying);
            WaitUntil(() => Find("PlayerLayer/DeleteEffect(Clone)") != null, 10);
            Wait(30);
            Assert.Equal(breaks + 2, Played("BreakSE(Clone)"));
            // With Z still held from before the kill, the story does not open.
            Assert.Null(Find("BrowseCanvas"));

            Keys();
            Wait(1);
            // Releasing for one frame and pressing again opens the story of ship 0 and sets the
            // clear flag.
            Keys(KeyCode.Z);
            WaitForObject("BrowseCanvas", 60);
            Assert.Equal(0, Find<CGSceneControl>("CG").playerId);
            Assert.True(GlobalMethod.global.gameClearFlg);
            Keys();
            // Five clicks finish the story. With the clear flag set, the end leads home instead of
            // to the gallery.
            for (int i = 0; i < 5; i++) {
                Player.Mouse(0);
                Wait(1);
                Player.Mouse();
                Wait(60);
            }
            WaitForObject("GameHomeControl", 100);
        }
    }
}
