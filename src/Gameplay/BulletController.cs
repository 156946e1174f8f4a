/*
 * Runs one pooled projectile from launch to return. Init loads its combat numbers and target,
 * BulletMoveController flies it and calls OnMoveToPosition on arrival, and trigger callbacks hit
 * the enemies it touches. A hit goes either to one enemy (DamageWithoutAOE) or to every active
 * enemy within aoe (DamageAoe), and each hit passes damage, slow percent, slow time and effect
 * type to EnemyController.DecreaseHealth. ReturnPool clears the combat fields and hands the bullet
 * to SpawnBullet, keyed by the id and level that Start parses from the object name. While pooled,
 * inPool blocks triggers and a timer destroys the object if it is not reused.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay
{
    public class BulletController : MonoBehaviour 
    {
        // properties
        [HideInInspector] public int id;
        [HideInInspector] public int level;
        [HideInInspector] public int damage;
        [HideInInspector] public float speed;
        [HideInInspector] public float distance;
        [HideInInspector] public float range;
        [HideInInspector] public float aoe;
        [HideInInspector] public EnemyController target;
        /// <summary>
        /// When set, Awake hides the sprite, and AttackEnemy keeps the bullet alive after a hit
        /// even if timeAttack is 0.
        /// </summary>
        public bool invisible;
        /// <summary>
        /// When set, trigger hits are ignored for every enemy except target.
        /// </summary>
        public bool trueTarget;
        [HideInInspector] public int speedPercent;
        [HideInInspector] public int slowEnemyTime;
        public EffectKey tailKey;
        [SerializeField] GameObject tailPos;
        GameObject tail = null;
        /// <summary>
        /// Length in seconds of the attack phase after arrival; 0 means the bullet returns to the
        /// pool right after its first damage.
        /// </summary>
        public float timeAttack;
        /// <summary>
        /// Seconds between area hits while StartDamageAoeInUpdate is on.
        /// </summary>
        [SerializeField] float stepUpdateCauseDamage = 1f;
        public float timeBeforeStop;
        /// <summary>
        /// Set by SpawnBullet when the bullet enters the pool; both trigger callbacks return early
        /// while it is true.
        /// </summary>
        [HideInInspector] public bool inPool;
        [HideInInspector] public bool canAttackAir;
        public bool hasExplosion;
        /// <summary>
        /// When set, Init hits the target at once, and Awake turns the collider off until
        /// BulletMoveController re-enables it on arrival.
        /// </summary>
        public bool isDamageWhenInit;
        /// <summary>
        /// If positive, Init schedules ReturnPool after this many seconds.
        /// </summary>
        public float delayTimeAutoReturnPool;
        /// <summary>
        /// eventBeforeReturnPool fires this many seconds before the automatic return, and only when
        /// this is smaller than the delay; e.g. delay 5 and 1 fire it at 4 s.
        /// </summary>
        public float timeBeforeReturnPool;

        // private 
        bool isAttackingAirEnemy;
        bool isDamageAoeInUpdate;
        float countTime;
        /// <summary>
        /// Seconds a pooled bullet waits before DestroyMe.
        /// </summary>
        float lifeTime = 60f;
        private BulletAttackController _bulletAttackController;
        /// <summary>
        /// Looked up on first use and cached afterwards.
        /// </summary>
        protected BulletAttackController bulletAttackController {
            get{

                if(null == this._bulletAttackController) {
                    this._bulletAttackController = this.GetComponent<BulletAttackController>();
                }
                return this._bulletAttackController;
            }
        }

        public UnityEvent eventInit;
        public UnityEvent eventBeforeReturnPool;
        public UnityEvent eventReturnPool;
        public DamageFXType damageFxType;

        public bool randomPosExplosion = true;

        // override
        #region override

        void Init(int damage, float speed, float range, float aoe)
        {
            this.damage = damage;
            this.speed = speed;
            this.range = range;
            this.aoe = aoe;
        }

        #endregion

        // public
        #region public

        private float counterTimeDamage;

        /// <summary>
        /// Sets all per-shot values. BulletMoveController.StartMove reads target, speed and range
        /// from these fields, so this must run first.
        /// </summary>
        public void Init(int damage, float speed, float range, float aoe, EnemyController target, int percentSpeedEnemy, int slowTimeEnemy, bool canAttackAir)
        {
            Init(damage, speed, range, aoe);
            speedPercent = percentSpeedEnemy;
            slowEnemyTime = slowTimeEnemy;
            this.canAttackAir = canAttackAir;
            this.target = target;

            // damage bullet taget collider with enemy when bullet init
            if(isDamageWhenInit) {
                // Hits the target at once without area damage, for bullets that act on contact at
                // spawn.
                DamageWithoutAOE(this.target);
            }

            // call return pool after delay time
            if(delayTimeAutoReturnPool > 0){
                // An auto-returning bullet overrides the slow time passed in.
                slowEnemyTime = 1200;
                Invoke("ReturnPool", delayTimeAutoReturnPool);
                if(timeBeforeReturnPool < delayTimeAutoReturnPool){
                    Invoke("BeforeReturnPool", delayTimeAutoReturnPool - timeBeforeReturnPool);
                }
            }

            // Fires last, so listeners see every field already set.
            eventInit.Invoke();
        }

        void BeforeReturnPool() {
            eventBeforeReturnPool.Invoke();
        }

        string prefix = "bullet_";

        public void Awake()
        {
            if(this.invisible && GetComponent<SpriteRenderer>()){
                GetComponent<SpriteRenderer>().enabled = false;
            }
            if(isDamageWhenInit && transform.GetComponent<Collider2D>()) {
                transform.GetComponent<Collider2D>().enabled = false;
            }
        }

        public void OnDrawGizmosSelected()
        {
        }

        void Start()
        {
            // Parses id and level once. OnHide keeps both values, so every later push to the pool
            // uses the same key.
            GetIdLevelFolowName();
        }
        void Update()
        {
            countTime += Time.deltaTime;
            // Ticks only while StartDamageAoeInUpdate is on. countTime keeps growing otherwise, so
            // the first tick after starting may fire on the next frame.
            if(isDamageAoeInUpdate && countTime >= stepUpdateCauseDamage) {
                DamageAoe();
                countTime = 0;
            }
        }
        /// <summary>
        /// Reads id and level from a name made of prefix, id, underscore, level. E.g.
        /// "bullet_3_2(Clone)" leaves "3_2(Clone)", the first underscore is at 1, so id is 3 and
        /// level is the single character 2. Only one level digit is read, and a name without that
        /// shape throws.
        /// </summary>
        void GetIdLevelFolowName()
        {
            string name = this.gameObject.name;

            string tempStr = name.Substring(prefix.Length);
            int firstIndex = tempStr.IndexOf("_");
            id = int.Parse(tempStr.Substring(0, firstIndex));
            level = int.Parse(tempStr.Substring(firstIndex + 1, 1));
        }

        /// <summary>
        /// on redirect OnTriggerStay2D because OnTriggerEnter2D must enough width
        /// so use OnTriggerStay2D same OnTriggerEnter2D but OnTriggerStay2D out attachment complette collider tower
        /// </summary>
        void OnTriggerEnter2D(Collider2D coll)
        {
            if(inPool) return;
            if(coll.tag == "enemy") {
                EnemyController enemy = coll.gameObject.GetComponent<EnemyController>();

                if(trueTarget && enemy != target) {
                    return;
                }
                // A bullet hits only the layer it is set for: air bullets hit only air enemies,
                // ground bullets only ground ones.
                if(canAttackAir != enemy.IsAir) {
                    return;
                }
                if(canAttackAir) {
                    isAttackingAirEnemy = enemy.IsAir;
                }
                AttackEnemy(enemy);
            }
        }

        public void OnTriggerStay2D(Collider2D coll)
        {
            if(inPool) return;
            if(coll.tag == "enemy") {
                // attack dealy
                counterTimeDamage += Time.deltaTime;
                // One counter is shared by every enemy in contact and summed per stay callback, so
                // a repeat hit lands once the total passes one second; two enemies in contact fill
                // it about twice as fast.
                if(counterTimeDamage > 1f) {
                    counterTimeDamage = 0;
                    EnemyController enemy = coll.gameObject.GetComponent<EnemyController>();
                    if(canAttackAir != enemy.IsAir) {
                        return;
                    }
                    if(trueTarget && enemy != target) {
                        return;
                    }
                    AttackEnemy(enemy);
                }
                if(counterTimeDamage > 50f) {
                    counterTimeDamage = 0;
                }
            }
        }

        /// <summary>
        /// Turns on the periodic area damage that Update ticks.
        /// </summary>
        public void StartDamageAoeInUpdate() {
            isDamageAoeInUpdate = true;
        }
        public void StopDamageAoeInUpdate() {
            isDamageAoeInUpdate = false;
        }

        /// <summary>
        /// kien chet enemy
        /// </summary>
        void AttackEnemy(EnemyController enemy)
        {
            // An aoe above 0 switches to area damage around the bullet, which also hits enemies
            // other than the one touched.
            if(enemy != null && isAttackingAirEnemy == enemy.IsAir) {
                if(aoe>0) {
                    Damage();
                } else {
                    DamageWithoutAOE(enemy);
                }
            }
            // The return depends only on timeAttack and invisible, not on whether damage was dealt
            // above.
            if(timeAttack == 0 && !invisible) {
                ReturnPool();
            }
        }

        /// <summary>
        /// da bi nhet ve
        /// </summary>
        private void OnHide()
        {
            // Clears combat values and references so a pooled bullet holds no enemy. id and level
            // are kept because the pool push right after needs them.
            damage = 0;
            speed = 0;
            distance = 0;
            range = 0;
            aoe = 0;
            target = null;
            tail = null;
        }

        /// <summary>
        /// bat dau di chuyen
        /// </summary>
        public void StartMove(float startRotation = 0)
        {
            // A tail effect is spawned only when tailKey is set, and it is given tailPos as its
            // target.
            if(!tailKey.Equals(EffectKey.None)){
                tail = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(tailKey).gameObject;
                tail.GetComponent<RocketTailController>().target = tailPos;
                tail.GetComponent<RocketTailController>().Play();
            }
            GetComponent<BulletMoveController>().StartMove(startRotation);
        }

        /// <summary>
        /// ddaam vao enemy
        /// </summary>
        public void ReturnPool()
        {
            // Stops the tail effect before OnHide drops the reference to it.
            if(tail){
                tail.GetComponent<RocketTailController>().Stop();
            }
            // Cancels a pending auto return so a bullet returned early is not pushed into the pool
            // a second time, nor told of it.
            CancelInvoke("ReturnPool");
            CancelInvoke("BeforeReturnPool");
            OnHide();
            // Push deactivates the object at once, but the bullet becomes reusable only after
            // SpawnBullet's delay.
            SpawnBullet.Current.Push(this, this.id, this.level);
            eventReturnPool.Invoke();
        }

        void StartAttack()
        {
            bulletAttackController.StartAttack();
        }

        void StopAttack()
        {
            bulletAttackController.StopAttack();
        }

        void AnimationStopAttack()
        {
            bulletAttackController.AnimationStopAttack();
        }

        /// <summary>
        /// da den dich
        /// </summary>
        public void OnMoveToPosition()
        {
            // Arrival always runs the explosion and the area check. With aoe 0, the area check
            // passes only for an enemy at the exact same position.
            Damage();
            if(timeAttack == 0) {
                ReturnPool();
            } else {
                StartAttack();
                // E.g. timeAttack 3 and timeBeforeStop 0.5 stop the animation at 2.5 s and the
                // attack at 3 s.
                Invoke("AnimationStopAttack", timeAttack - timeBeforeStop);
                Invoke("StopAttack", timeAttack);
            }
        }

        void Damage()
        {
            ExplosionNoTaget();
            DamageAoe();
        }
        void DamageAoe()
        {
            // Scans every active enemy and compares squared distances with aoe squared, so no
            // square root is needed; e.g. aoe 1.5 hits enemies with squared distance up to 2.25.
            foreach(EnemyController enemy in GameData.Instance.listActiveEnemy) {
                if(enemy.IsAir && !canAttackAir) {
                    continue;
                }
                if(DistanceSqrMagnitude(enemy.gameObject) <= aoe * aoe) {
                    DamageToEnemy(enemy);
                }
            }
        }
        void DamageToEnemy(EnemyController enemy)
        {
            enemy.DecreaseHealth(this.damage, this.speedPercent, this.slowEnemyTime, this.damageFxType);
        }
        public void ExplosionNoTaget()
        {
            // The effect comes from the explosion pool keyed by the bullet id and is only
            // positioned here: at the bullet, or near a live target with up to 0.1 of random
            // offset on each axis.
            if(hasExplosion) {
                Vector3 posExplosion = this.transform.position;
                GameObject effectExplosion = SingletonMonoBehaviour<SpawnBulletExplosionController>.Instance.GetExplosion(this.id);
                if(target != null && target.gameObject.activeSelf) {
                    Vector3 targetPos = target.transform.position;

                    if(randomPosExplosion){
                        posExplosion = targetPos + new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), 0f);
                    }
                }
                effectExplosion.transform.position = posExplosion;
            }
        }
        void DamageWithoutAOE(EnemyController enemy)
        {
            ExplosionInTarget();
            DamageToEnemy(enemy);
        }
        void ExplosionInTarget()
        {
            if(hasExplosion) {
                Vector3 posExplosion = this.transform.position;
                // Without a live target this falls back to ExplosionNoTaget, which places the
                // effect at the bullet.
                if(target != null && target.gameObject.activeSelf) {
                    posExplosion = target.transform.position;
                    if(randomPosExplosion){
                        posExplosion += new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), 0f);
                    }

                    GameObject effectExplosion = SingletonMonoBehaviour<SpawnBulletExplosionController>.Instance.GetExplosion(this.id);
                    effectExplosion.transform.position = posExplosion;
                } else {
                    ExplosionNoTaget();
                }
            }
        }

        float Distance(GameObject enemy)
        {
            float distance = 1000;
            if(enemy != null) {
                distance = Vector3.Distance(transform.position, enemy.transform.position);
            }
            return distance;
        }
        float DistanceSqrMagnitude(GameObject enemy)
        {
            // Returns 1000 for a null object, so that object counts as inside the area only when
            // aoe squared reaches 1000.
            float distance = 1000;
            if(enemy != null) {
                distance = (transform.position - enemy.transform.position).sqrMagnitude;
            }
            return distance;
        }

        /// <summary>
        /// day il bi dhu
        /// </summary>
        public void StartAutoDestroy()
        {
            // SpawnBullet starts this once the bullet is pooled and Get cancels it on reuse, so
            // only idle bullets are destroyed after lifeTime seconds.
            Invoke("DestroyMe", lifeTime);
        }
        public void StopAutoDestroy()
        {
            CancelInvoke("DestroyMe");
        }

        public void DestroyMe()
        {
            // Drops the bullet from its pool list and from tempList first, so neither list keeps a
            // destroyed object.
            SpawnBullet.Current.Remove(this);
            Destroy(this.gameObject);
        }

        #endregion
    }
}
