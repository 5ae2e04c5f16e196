/*
 * Builds the level's enemy side under one Spawning root. It sets up a pool of enemy rockets, a
 * spawner with five rows of spawn points and four tutorial points, one vehicle route, and eight
 * enemy prefabs that all head for one EnemyTarget. SpawningEnemy gives every prefab the same body,
 * agent, patrol, health and combat defaults, and the caller then overrides some of them per class.
 * SpawningPoints lays each row out centred on x 0.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // The enemy spawner with its spawn points and the prefabs of the eight enemy classes it pools, and the
        // pool of the enemies' rockets (PoolHandler). The units come in ahead of the player and run to EnemyTarget.
        static void LevelSpawning(GameObject level, GameObject player, GameObject hud, GameObject prefabs)
        {
            GameObject root = Obj("Spawning", level);
            PoolHandler pool = Add<PoolHandler>(Obj("PoolHandler", root));
            pool.enemyRocketPrefab = Add<EnemyRocketScript>(Obj("EnemyRocket", prefabs));
            pool.enemyRocketPrefab.meshRenderer = Add<MeshRenderer>(pool.enemyRocketPrefab.gameObject);
            Add<AudioSource>(pool.enemyRocketPrefab.gameObject);
            pool.enemyRocketPrefab.movementSpeed = 30f;
            pool.enemyRocketPrefab.rotationSpeed = 5f;
            pool.enemyRocketPrefab.blastTime = 0.5f;
            // Four rockets are pooled; each moves at 30, turns at 5 and blows up after 0.5.
            pool.enemyRocketQuantity = 4;
            pool.fireEffectPrefab = Add<FireEffectParticleScript>(Obj("FireEffect", prefabs));

            EnemySpawnManager spawner = Add<EnemySpawnManager>(Obj("EnemySpawnManager", root));
            // Rows by distance and count: 3 points at z 90, then 2 each at 45, 40 and 35, and 4 at
            // 30. The terrorist row needs its four points for the tutorial below.
            spawner.SpawnPointParent = SpawningPoints("SpawnPoints", root, 90f, 3);
            spawner.TankSpawnPointParent = SpawningPoints("TankSpawnPoints", root, 45f, 2);
            spawner.JeepSmgSpawnPointParent = SpawningPoints("JeepSmgSpawnPoints", root, 40f, 2);
            spawner.RocketSoldierSpawnPointParent = SpawningPoints("RocketSoldierSpawnPoints", root, 35f, 2);
            spawner.TerroristSpawnPointParent = SpawningPoints("TerroristSpawnPoints", root, 30f, 4);
            spawner.tutorialPoints = new Transform[4];
            // The tutorial takes children 0 to 3 of the terrorist row, and GetChild throws past
            // the last child, so that row needs at least four points.
            for (int i = 0; i < 4; i++) spawner.tutorialPoints[i] = spawner.TerroristSpawnPointParent.transform.GetChild(i);

            SpawnPositionHandler positions = spawner.spawnPositionHandler = Add<SpawnPositionHandler>(Obj("SpawnPositionHandler", root));
            // The one vehicle route crosses from x 15 to x -15 at z 40.
            SPData vehicle = Add<SPData>(Obj("VehiclePosition", root));
            vehicle.startPos = Obj("Start", new Vector3(15, 0, 40), vehicle.gameObject).transform;
            vehicle.targetPos = Obj("Target", new Vector3(-15, 0, 40), vehicle.gameObject).transform;
            positions.VehicleSpawnPositions = new[] { vehicle };
            // The soldier and ground-gun lists share one empty array, so only vehicles have spawn
            // routes.
            positions.SoldierSpawnPositions = positions.GroundGunSpawnPositions = new SPData[0];

            // All eight prefabs run toward this one point at z 10.
            Transform target = Obj("EnemyTarget", new Vector3(0, 0, 10), root).transform;
            spawner.enemyTerroristPrefab = SpawningEnemy<EnemyTerroristScript>("TerroristSoldier", prefabs, target);
            spawner.rocketSoldierPrefab = SpawningEnemy<EnemyCommandoScript>("RocketSoldier", prefabs, target);
            spawner.jeepSmgPrefab = SpawningEnemy<EnemyJeepScript>("enemyJeepSMG", prefabs, target);
            spawner.jeepSmgPrefab.JeepBody = Add<MeshRenderer>(Obj("JeepBody", spawner.jeepSmgPrefab.gameObject)).gameObject;
            spawner.enemyRocktJeepPrefab = SpawningEnemy<EnemyRocketJeepScript>("RocketJeep", prefabs, target);
            spawner.enemyBossPrefab = SpawningEnemy<EnemyBossScript>("BossTank", prefabs, target);
            // 80 replaces the 35 that every prefab gets in SpawningEnemy.
            spawner.enemyBossPrefab.isBoss = true;
            spawner.enemyBossPrefab.fireDistance = 80f;

            EnemyTankScript tank = spawner.tankPrefab = SpawningEnemy<EnemyTankScript>("Tank", prefabs, target);
            tank.isTank = true;
            tank.weapon = Add<WeaponScript>(Obj("Turret", tank.gameObject));
            tank.weapon.Weapon = Constants.WeaponType.StraightRocket;
            tank.weapon.isTank = true;
            // Copied after SpawningEnemy set fireDistance, so the weapon starts firing at 35.
            tank.weapon.startFireDistance = tank.fireDistance;
            tank.weapon.fireTransform = tank.weapon.transform;
            tank.weapon.fireRate = tank.weapon.coolDownTime = 1f;
            tank.weapon.shotsPerRound = 3;

            EnemyCopterScript copter = spawner.helicopterPrefab = SpawningEnemy<EnemyCopterScript>("Copter", prefabs, target);
            copter.isCopter = true;
            // 70 replaces the default stop distance of 3, so the copter halts far from its target.
            copter.stopDistance = 70f;
            copter.gun = Add<Canon>(Obj("Cannon", copter.gameObject));
            copter.gun.bulletPrefab = Add<Bullet>(Obj("CopterBullet", prefabs));
            copter.gun.mBulletPattern = Constants.Bullet_Pattern.FOLLOW;
            // Both flags are false, so the copter's bullets count as the enemy's.
            copter.gun.isFiredByPlayer = copter.gun.isPlayerBullet = false;
            copter.gun.rateOfFire = 1f;
            copter.gun.bulletSpeed = 40f;
            copter.gun.mBulletDamage = 1f;

            EnemyPlaneScript plane = spawner.enemyPlanePrefab = SpawningEnemy<EnemyPlaneScript>("Plane", prefabs, target);
            plane.isPlane = true;
            plane.movementSpeed = 25f;
            plane.planeFireDistance = 40f;
            plane.planeReturnDistance = 80f;
            plane.planeLookBackTime = 1f;
        }

        // A parent of `count` spawn points in a row ahead at distance z, 0.8 m apart, across the rocket's line.
        static GameObject SpawningPoints(string name, GameObject root, float z, int count)
        {
            GameObject parent = Obj(name, root);
            // Points sit 0.8 m apart, centred on x 0. A count of 3 gives x -0.8, 0 and 0.8; a
            // count of 4 gives -1.2, -0.4, 0.4 and 1.2. Each point is named with the parent's name
            // plus its index, such as SpawnPoints0.
            for (int i = 0; i < count; i++) Obj(name + i, new Vector3(0.8f * i - 0.4f * (count - 1), 0, z), parent);
            return parent;
        }

        // An enemy prefab: collider, kinematic body, NavMeshAgent with patrol, health bar, an animated model (a soldier's).
        static T SpawningEnemy<T>(string name, GameObject prefabs, Transform target) where T : EnemyScript
        {
            GameObject go = Obj(name, prefabs, Constants.T_ENEMY);
            T enemy = Add<T>(go);
            BoxCollider body = Add<BoxCollider>(go);
            // A 2 m cube raised by 1, so it rests on the ground.
            body.size = new Vector3(2, 2, 2);
            body.center = new Vector3(0, 1, 0);
            Add<Rigidbody>(go).isKinematic = true;
            // The agent is kept as the enemy's self.
            enemy.self = Add<NavMeshAgent>(go);
            EnemyRandomMovements patrol = Add<EnemyRandomMovements>(go);
            patrol.patrolRadius = 1f;
            patrol.patrolSpeed = 3f;
            patrol.runSpeed = 8f;
            enemy.healthScript = Add<HealthScript>(go);
            enemy.healthScript.renderObject = Add<MeshRenderer>(Obj("Body", go)).gameObject;
            enemy.enemyTarget = target;
            // These are defaults for every class; callers override some after this returns, such
            // as fireDistance for the boss and stopDistance for the copter.
            enemy.stopDistance = 3f;
            enemy.fireDistance = 35f;
            enemy.fireRate = 1f;
            enemy.fireDamage = 2f;
            enemy.moveSpeed = 8f;
            enemy.rotationSpeed = 2f;
            enemy.recycleDelay = 3f;
            // A blast (EnemyScript.Damage) throws the body back by the model's animator, the second in the hierarchy.
            Add<Animator>(go);
            GameObject model = Obj("Model", go);
            Animator animator = Add<Animator>(model);
            // Only the two names containing Soldier, TerroristSoldier and RocketSoldier, get a
            // SoldierAnimScript; the other six prefabs are given no anim here.
            if (name.Contains("Soldier"))
            {
                enemy.anim = Add<SoldierAnimScript>(model);
                enemy.anim.animator = animator;
            }
            return enemy;
        }
    }
}
