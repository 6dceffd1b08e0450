// Stand-in for the Unity editor's prefab files: builds, in code, each prefab that the scripts load
// with Resources.Load (shared/SCENES.md). Instantiate makes a fresh copy of it.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer {

    public static class Prefabs {
        public static void Register() {
            Prefab("Prefabs/CommonPrefabs/FeedInPrefab", typeof(Image), typeof(FeedIn));
            Prefab("Prefabs/CommonPrefabs/FeedOutPrefab", typeof(Image), typeof(FeedOut));
            foreach (string se in new[] { "BossAttackSE", "BreakSE", "BurstSE", "CancelSE", "DecideSE", "LaserSE", "PlayerDamageSE", "PlayerDeathSE", "SakuraSE" }) {
                Prefab("Prefabs/SE/" + se, new[] { typeof(AudioSource), typeof(SEControl), typeof(AutoDestroy) }, go => go.GetComponent<AutoDestroy>().destroyTime = 2);
            }
            Prefab("Prefabs/Stage/LifeIcon", typeof(Image), typeof(LifeIconControl));
            Prefab("Prefabs/Stage/MagiaIcon", typeof(Image), typeof(MagiaIconControl));

            Player(0, go => {
                PlayerControl_0 control = go.GetComponent<PlayerControl_0>();
                control.image = go.GetComponent<Image>();
                control.CoreObject = go.transform.Find("Core").gameObject;
            }, typeof(PlayerControl_0));
            Player(1, go => {
                PlayerControl_1 control = go.GetComponent<PlayerControl_1>();
                control.image = go.GetComponent<Image>();
                control.CoreObject = go.transform.Find("Core").gameObject;
            }, typeof(PlayerControl_1), typeof(SubShot1Control));
            Player(2, go => {
                PlayerControl_2 control = go.GetComponent<PlayerControl_2>();
                control.image = go.GetComponent<Image>();
                control.CoreObject = go.transform.Find("Core").gameObject;
            }, typeof(PlayerControl_2));

            string shot = "Prefabs/Stage/PlayerShot/";
            Shot(shot + "MainBullet_0", 8, typeof(MainBulletControl_0));
            Shot(shot + "MainBullet_1", 8, typeof(MainBulletControl_0));
            Shot(shot + "MainBullet_2", 8, typeof(MainBulletControl_0), typeof(MainBulletNear));
            Shot(shot + "SubBullet_0", 8, typeof(SubBulletControl_0));
            Shot(shot + "SubQuickBullet_2", 8, typeof(SubBulletControl_0));
            Shot(shot + "SubBullet_1", 20, typeof(SubBulletControl_1));
            Shot(shot + "SubSlowBullet_2", 80, typeof(SubBulletControl_2));

            Star("SmallStar", 10, typeof(EnemyBulletControl));
            Star("BigStar", 20, typeof(EnemyBulletControl));
            Star("VerySmallStar", 5, typeof(EnemyBulletControl));
            Burst(Star("BigStarBurst", 20, typeof(EnemyBulletControl), typeof(BurstControl)), 0);
            Burst(Star("SmallStarBurst", 10, typeof(EnemyBulletControl), typeof(BurstControl)), 1);
            Star("StarFall", 10, typeof(EnemyBulletStarFall));
            Star("CherryBullet", 10, typeof(EnemyBulletStarFall));
            Star("DustStar", 8, typeof(DustStarScript));

            Prefab("Prefabs/Stage/CherryBlossomBurst", typeof(Image), typeof(GenerateCherryBlossomBurst));
            Prefab("Prefabs/Stage/BlossomLaser", new[] { typeof(Image), typeof(BlossomLaserControl), typeof(BoxCollider2D) }, go => {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                box.size = new Vector2(20, 800);
                box.offset = new Vector2(0, -400);
                go.tag = "EnemyBullet";
            });
            Prefab("Prefabs/Stage/BulletDelete", typeof(Image), typeof(BulletHitEffectControl));
            Prefab("Prefabs/Stage/DeleteEffect", typeof(Image), typeof(DeathEffectControl));
        }

        static GameObject Prefab(string path, params Type[] components) {
            return Prefab(path, components, null);
        }

        static GameObject Prefab(string path, Type[] components, Action<GameObject> wire) {
            GameObject built = null;
            Engine.RegisterPrefab(path, () => {
                built = new GameObject(path.Substring(path.LastIndexOf('/') + 1), components);
                wire?.Invoke(built);
                return built;
            });
            return built;
        }

        static void Player(int id, Action<GameObject> wire, params Type[] scripts) {
            Type[] components = new Type[scripts.Length + 2];
            scripts.CopyTo(components, 0);
            components[scripts.Length] = typeof(Image);
            components[scripts.Length + 1] = typeof(CircleCollider2D);
            Prefab("Prefabs/Stage/Player/Player_" + id, components, go => {
                go.GetComponent<CircleCollider2D>().radius = 4;
                go.tag = "Player";
                GameObject core = Scenes.Obj("Core", go, typeof(Image), typeof(PlayerCore));
                core.GetComponent<Image>().enabled = false;
                wire(go);
            });
        }

        static void Shot(string path, float radius, params Type[] scripts) {
            Type[] components = new Type[scripts.Length + 2];
            components[0] = typeof(Image);
            scripts.CopyTo(components, 1);
            components[scripts.Length + 1] = typeof(CircleCollider2D);
            Prefab(path, components, go => go.GetComponent<CircleCollider2D>().radius = radius);
        }

        // A star: the scripts, a circle collider, tag EnemyBullet and a child "Image" that the
        // patterns colour.
        static GameObject Star(string name, float radius, params Type[] scripts) {
            Type[] components = new Type[scripts.Length + 1];
            scripts.CopyTo(components, 0);
            components[scripts.Length] = typeof(CircleCollider2D);
            return Prefab("Prefabs/Stage/" + name, components, go => {
                go.GetComponent<CircleCollider2D>().radius = radius;
                go.tag = "EnemyBullet";
                Scenes.Obj("Image", go, typeof(Image));
            });
        }

        static void Burst(GameObject star, int prefabType) {
            BurstControl burst = star.GetComponent<BurstControl>();
            burst.prefabType = prefabType;
            burst.number = 8;
        }
    }
}
