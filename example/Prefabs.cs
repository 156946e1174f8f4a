using Gameplay;
using Gameplay.Explosion;
using GeneralVariable;
using Parameter;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Move = Gameplay.BulletMoveController.MoveType;

namespace Example
{
    /// <summary>
    /// The prefabs the battle loads from Resources: each tower by id and level with its bullet, each
    /// enemy, and the explosions. Art and sound are blank placeholders.
    /// </summary>
    public static class Prefabs
    {
        private const int Radar = 5;
        private const int Flamethrower = 7;
        private const int Jeep = 3;

        /// <summary>
        /// How each tower's bullets fly. Those flying to the end of the range are tracers and beams
        /// that hit their target on firing (isDamageWhenInit), so they hit ground and air alike.
        /// </summary>
        private static readonly Move[] flights =
        {
            Move.MoveToMaxRange, Move.MoveToPosition, Move.MoveFolowTarget, Move.MoveFolowTarget, Move.MoveToMaxRange,
            Move.MoveToMaxRange, Move.MoveToPositionAndExplosion, Move.MoveToPosition, Move.MoveToMaxRange, Move.MoveFolowTarget,
            Move.MoveToMaxRange, Move.MoveToPosition, Move.MoveFolowTarget, Move.MoveToMaxRange
        };

        private static readonly DamageFXType[] hitEffects =
        {
            DamageFXType.Brightness, DamageFXType.Brightness, DamageFXType.Burning, DamageFXType.Ice, DamageFXType.Burning,
            DamageFXType.Brightness, DamageFXType.Brightness, DamageFXType.Burning, DamageFXType.Brightness, DamageFXType.Burning,
            DamageFXType.Brightness, DamageFXType.Ice, DamageFXType.Brightness, DamageFXType.FireBlue
        };

        public static void Register()
        {
            TowerParameter towers = TowerParameter.Instance;
            for (int id = 0; id < towers.GetNumberOfTower(); id++)
            {
                for (int level = 0; level < towers.GetNumberOfLevel(); level++)
                {
                    Tower(towers.GetTowerParameter(id, level));
                    if (id != Radar)
                    {
                        Bullet(towers.GetTowerParameter(id, level));
                    }
                }
            }
            for (int id = 0; id < EnemyParameter.Instance.GetNumberOfEnemy(); id++)
            {
                Enemy(id);
            }
            Kit.Prefab<ExplosionController>(PrefabName.Instance.GetExplosionPrefabName(0), "explosion_0");
            Kit.Prefab<RocketExplosion>(PrefabName.Instance.GetAirCraftRocketExplosion(), "AirCraftRocketExplosion").gameObject.AddComponent<AudioSource>();
        }

        private static void Tower(Tower data)
        {
            int id = data.id;
            TowerController tower = Kit.Prefab<TowerController>(PrefabName.Instance.GetTowerPrefabName(id, data.level), "tower_" + id + "_" + data.level);
            // Serialized like a prefab field: a pooled, never-built tower still knows its id and level.
            tower.tower = data;
            GameObject go = tower.gameObject;
            Transform t = go.transform;
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
            Label("tower", t, data.name + " " + (data.level + 1));
            tower.gun = Kit.Node("gun", t).transform;
            tower.gunBarrel = Kit.Node("gun barrel", tower.gun, 0f, -0.4f).transform;
            tower.shadow = Kit.Node("shadow", t, 0.05f, -0.05f);
            tower.levelIcon = Kit.Node("level icon", t, 0.3f, -0.3f);
            tower.hellfireAnimation = Kit.Node<HellfireController>("hellfire sign", t);
            Kit.Set(tower.hellfireAnimation, "ready", Label("hellfire", tower.hellfireAnimation.transform, "ready"));
            Kit.Set(tower.hellfireAnimation, "running", Label("hellfire", tower.hellfireAnimation.transform, "burning"));
            tower.hellfireAnimation.gameObject.SetActive(false);
            TowerSoundController sound = go.GetComponent<TowerSoundController>();
            sound.attackEfxPrefab = new[] { Sound("attack sound", t) };
            Kit.Blank(sound);
            // The popup shows damage per second for these (the radar must: the one-shot view reads a
            // TowerAttackController), damage per volley for the others.
            bool continuous = id == 0 || id == 4 || id == Radar || id == Flamethrower || id == 8 || id == 13;
            tower.damageViewType = continuous ? DamageViewType.DmgPerSecend : DamageViewType.DmgOneShoot;

            if (id == Radar)
            {
                // The support tower: its dish turns all the time and links the towers near it.
                TowerInteractionsController links = go.AddComponent<TowerInteractionsController>();
                LineTowerConnectionController line = Kit.Node<LineTowerConnectionController>("link", t);
                line.gameObject.AddComponent<LineRenderer>();
                line.gameObject.AddComponent<BoxCollider2D>();
                line.endLineEffect = Kit.Node("link end", t);
                line.nodeParticle = Kit.Node<ParticleSystem>("link particles", t);
                links.lineConnection = line;
                TowerTurringController dish = go.AddComponent<TowerTurringController>();
                dish.isTurringAllTime = true;
                dish.gun = tower.gun;
                tower.lookFolowTarget = false;
            }
            else
            {
                TowerAttackController attack = go.AddComponent<TowerAttackController>();
                attack.numberBulletInOneTurn = id == 0 ? 2 : id == 9 ? 3 : 1;
                UnityAnimation flash = Effect("muzzle flash", tower.gunBarrel);
                attack.StartAttack.AddListener(flash.Play);
                attack.EndAttack.AddListener(flash.Stop);
                if (id == 4 || id == 8 || id == 13)
                {
                    // Beams: one per target (the tesla coil arcs to two).
                    GameObject[] beams = new GameObject[id == 8 ? 2 : 1];
                    for (int i = 0; i < beams.Length; i++)
                    {
                        beams[i] = Beam(tower.gunBarrel, i);
                    }
                    Kit.Set(attack, "animationsAttack", beams);
                }
                else
                {
                    tower.hasFireAnimation = true;
                }
            }
            if (data.level == 0)
            {
                // Bought from the tower bar: placed by the next tap, then built.
                tower.enabled = false;
                go.AddComponent<BuyTower>().id = id;
            }
        }

        private static GameObject Beam(Transform parent, int index)
        {
            LazeController beam = Kit.Node<LazeController>("beam " + index, parent);
            beam.gameObject.AddComponent<LineRenderer>();
            beam.GetComponent<TowerEffectSoundController>().attackEfxPrefab = new[] { Sound("beam sound", beam.transform) };
            Kit.Set(beam, "effectStart", Effect("beam start", beam.transform));
            Kit.Set(beam, "effectEnd", Effect("beam end", beam.transform));
            return beam.gameObject;
        }

        private static void Bullet(Tower data)
        {
            int id = data.id;
            string name = "bullet_" + id + "_" + data.level;
            string path = PrefabName.Instance.GetBulletPrefabName(id, data.level);
            BulletController bullet = id == 0 ? Kit.Prefab<MinigunBulletController>(path, name) : Kit.Prefab<BulletController>(path, name);
            GameObject go = bullet.gameObject;
            // Set here too, as the minigun bullet does not read them from its name.
            bullet.id = id;
            bullet.level = data.level;
            go.AddComponent<SpriteRenderer>();
            Kit.Set(go.AddComponent<BulletMoveController>(), "moveType", flights[id]);
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            BulletSoundController sound = go.GetComponent<BulletSoundController>();
            sound.attackEfxPrefab = new[] { Sound("shot sound", go.transform) };
            sound.sfxExplosionPrefab = new[] { Sound("explosion sound", go.transform) };
            bullet.isDamageWhenInit = flights[id] == Move.MoveToMaxRange;
            bullet.invisible = id == 4 || id == 8 || id == 13;
            bullet.hasExplosion = data.bulletAoe > 0;
            bullet.damageFxType = hitEffects[id];
            if (id == Flamethrower)
            {
                // The flame stays where it lands and burns the area around it.
                bullet.timeAttack = 0.6f;
                bullet.timeBeforeStop = 0.2f;
                Kit.Set(bullet, "stepUpdateCauseDamage", 0.2f);
                go.AddComponent<BulletAttackController>();
            }
        }

        private static void Enemy(int id)
        {
            EnemyParameter enemies = EnemyParameter.Instance;
            EnemyController enemy = Kit.Prefab<EnemyController>("Enemys/enemy_" + id, "enemy_" + id);
            GameObject go = enemy.gameObject;
            Transform t = go.transform;
            go.tag = "enemy";
            float size = enemies.GetSizePercent(id) / 100f;
            t.localScale = new Vector3(size, size, 1f);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<BrightnessShaderValue>();
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            Label("enemy", t, enemies.GetEnemyName(id));
            enemy.healthBarBg = Kit.Node("health bar", t, 0f, 0.15f).transform;
            enemy.healthBarStatus = Kit.Node("health", enemy.healthBarBg).transform;
            enemy.dolech = new Vector3(0.1f, -0.1f, 0f);
            Kit.Set(enemy, "shadow", Kit.Node("shadow", t, 0.1f, -0.1f));
            if (enemies.GetIsBoss(id))
            {
                go.AddComponent<SkeletonAnimation>();
            }
            if (id == Jeep)
            {
                Kit.Set(enemy, "isCar", true);
                Kit.Set(enemy, "tailType", EffectKey.CarTires);
            }
        }

        /// <summary>
        /// A particle effect that a UnityAnimation plays and stops.
        /// </summary>
        private static UnityAnimation Effect(string name, Transform parent)
        {
            UnityAnimation animation = Kit.Node<UnityAnimation>(name, parent);
            ParticleSystem particles = animation.gameObject.AddComponent<ParticleSystem>();
            particles.playOnAwake = false;
            animation.gameObject.AddComponent<ParticleSystemRenderer>();
            Kit.Get<UnityEvent>(animation, "play").AddListener(particles.Play);
            Kit.Get<UnityEvent>(animation, "stop").AddListener(particles.Stop);
            return animation;
        }

        /// <summary>
        /// A text on a tower or enemy, so that show lists it.
        /// </summary>
        private static GameObject Label(string name, Transform parent, string text)
        {
            Text label = Kit.Node<Text>(name, parent);
            label.text = text;
            return label.gameObject;
        }

        private static AudioSource Sound(string name, Transform parent)
        {
            return Kit.Node<AudioSource>(name, parent);
        }
    }
}
