/*
 * Tests the stage scene: the intro, the restart and home keys, movement and shots of each of the
 * three ships, the field walls, and losing lives. Step measures one frame's displacement under the
 * given keys, which stay held after it returns until the next Keys call. Boss damage is read from
 * the gauge before and after, and is expected in multiples of 3.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;
using Xunit;

namespace Game.Tests {

    public class StageTests : GameTest {
        static Vector3 Step(Transform ship, params KeyCode[] keys) {
            Vector3 before = ship.position;
            Keys(keys);
            Wait(1);
            return new Vector3(ship.position.x - before.x, ship.position.y - before.y, 0);
        }

        static float BossHp => Find<BossHPGageControl>("HpGage").GetBossHp();

        [Fact]
        public void StageShowsTheChosenShipAndZStartsTheFirstPhaseWithIconsAndLives() {
            ToStage(1);
            Assert.Equal("stage", Find<AudioSource>("BGMControl").clip.name);
            Assert.True(Find<AudioSource>("BGMControl").isPlaying);
            Vector3 position = Find("Player_1(Clone)").transform.position;
            // Every ship starts at (300, 140) in a field bounded by 0 to 600 across and 0 to 700
            // up.
            Assert.Equal((300f, 140f), (position.x, position.y));
            Assert.Equal("オーク", Find<Text>("PlayerNameText").text);
            GlobalMethod global = GlobalMethod.global;
            Assert.Equal((700f, 0f, 0f, 600f), (global.GetMaxTop(), global.GetMaxBottom(), global.GetMaxLeft(), global.GetMaxRight()));
            Assert.False(global.isPlaying);
            Assert.Null(Find("MagiaIcon_0"));

            Keys(KeyCode.Z);
            Wait(1);
            Keys();
            // 121 frames after Z, the intro is gone and phase 0 is running.
            Wait(120);
            Assert.Null(Find("IntroCanvas"));
            Assert.True(global.isPlaying);
            Assert.NotNull(Find("Boss").GetComponent<Magia_0>());
            for (int i = 0; i < 7; i++) {
                Color color = Find<Image>("MagiaIcon_" + i).color;
                // Spell phases 1, 3 and 6 have icons tinted with a green of 100/255. All other
                // icons stay at 1.
                bool spell = i == 1 || i == 3 || i == 6;
                Assert.Equal(spell ? 100f / 255f : 1f, color.g, 3);
                Assert.Equal(1f, Find("MagiaIcon_" + i).transform.localScale.x);
            }
            Assert.Equal(7, Find("MagiaPlate").transform.childCount);
            Assert.Equal(4, Find("PlayerLifePlate").transform.childCount);
            Assert.Equal(-150f, Find("LifeIcon_3").transform.localPosition.x);
            Assert.Equal(1f, Find("LifeIcon_3").transform.localScale.x);
        }

        [Fact]
        public void RReloadsTheStageTAndTheHomeButtonReturnHome() {
            ToStage(0);
            Keys(KeyCode.R);
            // Three parts after the split mean "Scene: Stage" was logged twice: the first load and
            // the reload.
            WaitUntil(() => Output.Split("Scene: Stage").Length == 3, 100);
            Keys();
            Wait(1);
            Assert.NotNull(Find("Player_0(Clone)"));

            Keys(KeyCode.T);
            WaitForObject("GameHomeControl", 100);
            Keys();
            Click("PlayerButton_0");
            Click("OkButton");
            WaitForObject("StageGameControl", 100);
            Click("HomeButton");
            WaitForObject("GameHomeControl", 100);
        }

        [Fact]
        public void RTakesPriorityOverT() {
            ToStage(0);
            Keys(KeyCode.R, KeyCode.T);
            WaitUntil(() => Output.Split("Scene: Stage").Length == 3, 100);
            // The last stage load must not come straight after a home load, so R reloaded without
            // going home.
            Assert.DoesNotContain("GameHomeScene\nScene: Stage", Output.Substring(Output.LastIndexOf("Scene: Stage") - 20));
            Assert.Null(Find("GameHomeControl"));
        }

        [Fact]
        public void Ship0MovesSlowsShowsItsCoreAndFiresMainAndHomingSubShots() {
            StartFight(0);
            Transform ship = Find("Player_0(Clone)").transform;
            Vector3 diagonal = Step(ship, KeyCode.UpArrow, KeyCode.RightArrow);
            // Speed 5 split over two axes gives 5/√2 ≈ 3.54 on each axis.
            Assert.Equal(3.54f, diagonal.x, 2);
            Assert.Equal(3.54f, diagonal.y, 2);
            Assert.False(ship.Find("Core").GetComponent<Image>().enabled);
            Vector3 slow = Step(ship, KeyCode.LeftArrow, KeyCode.LeftShift);
            // Slowed movement is 5/3 per frame, and the core image shows only while slowed.
            Assert.Equal(-5f / 3f, slow.x, 3);
            Assert.Equal(0f, slow.y);
            Assert.True(ship.Find("Core").GetComponent<Image>().enabled);

            Keys(KeyCode.Z);
            Wait(14);
            int main = Children("PlayerBulletsLayer", "MainBullet_0(Clone)").Count;
            // Main shots come in groups of 10 with power 2, and the sub shots start above the
            // ship.
            Assert.True(main >= 10 && main % 10 == 0, main + " main bullets");
            Assert.Equal(2f, Find<MainBulletControl_0>("MainBullet_0(Clone)").GetPower());
            Assert.Equal(6, Children("PlayerBulletsLayer", "SubBullet_0(Clone)").Count);
            Assert.True(Find("SubBullet_0(Clone)").transform.position.y > ship.position.y);
            Keys();
            WaitUntil(() => Find<Image>("HpGage").fillAmount < 1, 120);
        }

        [Fact]
        public void ShipStaysWithinTheWallsAndOppositeKeysCancel() {
            StartFight(0);
            Transform ship = Find("Player_0(Clone)").transform;
            Assert.Equal((0f, 0f), (Step(ship, KeyCode.LeftArrow, KeyCode.RightArrow).x, Step(ship, KeyCode.UpArrow, KeyCode.DownArrow).y));
            Keys(KeyCode.DownArrow, KeyCode.LeftArrow);
            // From (300, 140), 100 frames down and left is enough to reach the (0, 0) corner. 250
            // frames up and right reach (600, 700).
            Wait(100);
            Assert.Equal((0f, 0f), (ship.position.x, ship.position.y));
            Keys(KeyCode.UpArrow, KeyCode.RightArrow);
            Wait(250);
            Assert.Equal((600f, 700f), (ship.position.x, ship.position.y));
        }

        [Fact]
        public void Ship1FiresDoublePowerAndItsOrbsCircleClearBulletsAndHurtTheBoss() {
            StartFight(1);
            Transform ship = Find("Player_1(Clone)").transform;
            // Ship 1 moves 3 per frame, or 1 when slowed.
            Assert.Equal(-3f, Step(ship, KeyCode.LeftArrow).x, 3);
            Assert.Equal(-1f, Step(ship, KeyCode.LeftArrow, KeyCode.LeftShift).x, 3);
            Keys(KeyCode.LeftArrow);
            Wait(65);
            Keys(KeyCode.UpArrow);
            Wait(140);
            // x: 300 - 3 - 1 - 65 × 3 = 101. y: 140 + 140 × 3 = 560, level with the boss.
            Assert.Equal((101f, 560f), (ship.position.x, ship.position.y));

            Keys(KeyCode.Z);
            Wait(7);
            // Unslowed main shots have power 4 and slowed ones have power 2.
            Assert.Equal(4f, Find<MainBulletControl_0>("MainBullet_1(Clone)").GetPower());
            Keys();
            Wait(30);
            Assert.Null(Find("MainBullet_1(Clone)"));

            float hp = BossHp;
            Keys(KeyCode.Z, KeyCode.LeftShift);
            Wait(40);
            Assert.Equal(2f, Find<MainBulletControl_0>("MainBullet_1(Clone)").GetPower());
            Transform orb = Find("Player_1(Clone)/SubBullet_1(Clone)").transform;
            // Two orbs circle at radius 200, besides one other child of the ship.
            Assert.Equal(2, ship.childCount - 1);
            Assert.Equal(3f, orb.localScale.x, 1);
            float dx = orb.position.x - ship.position.x;
            float dy = orb.position.y - ship.position.y;
            Assert.Equal(200f, (float)Math.Sqrt(dx * dx + dy * dy), 1);
            Assert.True(BossHp < hp);
            Assert.Equal(0f, (hp - BossHp) % 3f);
            // The orbs also turn boss bullets into BulletDelete objects.
            WaitUntil(() => Find("BossBulletsLayer/Depth2/BulletDelete(Clone)") != null, 200);

            Keys();
            Wait(40);
            // After release the orbs shrink below 0.1 scale and stop colliding.
            Assert.True(orb.localScale.x < 0.1f);
            Assert.False(orb.GetComponent<CircleCollider2D>().enabled);
        }

        [Fact]
        public void Ship2FiresShortMainShotsHomingSubShotsAndPlacesAFieldOnTheBoss() {
            StartFight(2);
            Transform ship = Find("Player_2(Clone)").transform;
            // Ship 2 moves 4 per frame, or 0.25 when slowed.
            Assert.Equal(4f, Step(ship, KeyCode.RightArrow).x, 3);
            Assert.Equal(0.25f, Step(ship, KeyCode.RightArrow, KeyCode.LeftShift).x, 3);

            float hp = BossHp;
            Keys(KeyCode.Z, KeyCode.LeftShift);
            Wait(13);
            Transform field = Find("PlayerBulletsLayer/SubSlowBullet_2(Clone)").transform;
            // The slowed sub shot is a field placed at the boss, at (300, 560).
            Assert.Equal((300f, 560f), (field.position.x, field.position.y));
            Keys();
            // The field grows to at least 0.95 scale, still holds it 30 frames later, and is
            // removed within 80 frames.
            WaitUntil(() => field.localScale.x >= 0.95f, 30);
            Wait(30);
            Assert.True(field.localScale.x >= 0.95f);
            Assert.True(BossHp < hp);
            Assert.Equal(0f, (hp - BossHp) % 3f);
            WaitUntil(() => Find("SubSlowBullet_2(Clone)") == null, 80);

            Keys(KeyCode.Z);
            Wait(13);
            Keys();
            // Main shots come in groups of 4 and are gone within 40 frames, while the 4 quick sub
            // shots outlast them.
            Assert.Equal(0, Children("PlayerBulletsLayer", "MainBullet_2(Clone)").Count % 4);
            Assert.Equal(4, Children("PlayerBulletsLayer", "SubQuickBullet_2(Clone)").Count);
            GameObject shot = Find("MainBullet_2(Clone)");
            WaitUntil(() => shot == null, 40);
            Assert.True(Find("SubQuickBullet_2(Clone)") != null);
        }

        [Fact]
        public void HitsCostLivesWithABlinkAndTheFifthEndsTheGame() {
            StartFight(0);
            // The collider stays on here, so the boss's bullets must hit within 3000 frames.
            WaitUntil(() => Played("PlayerDamageSE(Clone)") == 1, 3000);
            Image icon = Find<Image>("LifeIcon_3");
            // The lost life's icon blinks: transparent at the hit and opaque 6 frames later. It is
            // removed within 126 frames.
            Assert.Equal(0f, icon.color.a);
            Wait(6);
            Assert.Equal(1f, icon.color.a);
            Wait(120);
            Assert.Null(Find("LifeIcon_3"));
            Assert.NotNull(Find("LifeIcon_2"));

            WaitUntil(() => Find("DeleteEffect(Clone)") != null, 5000);
            // Four life icons allow four hits. The fifth plays the death sound and leads home.
            Assert.Equal(5, Played("PlayerDamageSE(Clone)"));
            Assert.Equal(1, Played("PlayerDeathSE(Clone)"));
            WaitForObject("GameHomeControl", 120);
        }

        [Fact]
        public void NoHitCountsWhileTheShipIsInvulnerable() {
            StartFight(0);
            Transform ship = Find("Player_0(Clone)").transform;
            Keys(KeyCode.UpArrow);
            WaitUntil(() => ship.position.y >= 512, 100);
            Keys();
            // The climb at 5 per frame is subtracted so that about 170 frames pass since the fight
            // started. For example, climbing from 140 to 515 takes 75 frames, leaving 95 to wait.
            Wait(170 - (int)((ship.position.y - 140) / 5));
            Assert.Equal(0, Played("PlayerDamageSE(Clone)"));
            WaitUntil(() => Played("PlayerDamageSE(Clone)") == 1, 600);
            // For 170 frames after the first hit, no second hit counts.
            Wait(170);
            Assert.Equal(1, Played("PlayerDamageSE(Clone)"));
            WaitUntil(() => Played("PlayerDamageSE(Clone)") == 2, 600);
        }
    }
}
