/*
 * Spawns random objects around configured points and can also decide when the game ends. Each
 * GenPoints entry supplies a centre, prefabs, sets of walk points, a count range and a radius
 * range. GenerateObjects walks every entry and passes each position to GenObj, which instantiates
 * the object with a random yaw. Spawning happens once at Start, once when the player tag enters
 * the trigger, or repeatedly on a random timer, depending on genOnTrigger and genUnlimitedObjects.
 * TerrainHandler snaps positions to the ground and lets GenObj move spots away from terrain trees.
 */
using System;

public class ObjectGenerator : UnityEngine.MonoBehaviour
{
    [Serializable]
    public class WalkRoot
    {
        public UnityEngine.Transform[] walkPoints;
    }

    [Serializable]
    public class GenPoints
    {
        public UnityEngine.Transform genPoint;
        public UnityEngine.GameObject[] objsToGen;
        public WalkRoot[] walkPoints;
        public int totalObjsToGenMin = 5;
        public int totalObjsToGenMax = 10;
        public float genRadiusMin = 5.0f;
        public float genRadiusMax = 10.0f;
    }

    public string playerTag = "Player";
    public string enemyTag = "Enemy";
    public GenPoints[] genratePoints = new GenPoints[0];
    public bool genOnTrigger;
    public bool checkTerrainHeight = true;
    /// <summary>
    /// Set by the first qualifying trigger entry; it blocks repeat spawns and gates the end check
    /// in Update.
    /// </summary>
    private bool isTriggerDone;
    private bool isGameEnd;
    public bool genUnlimitedObjects;
    private TerrainHandler objTerrainHandler;
    private int totalGenerated;
    public UnityEngine.AudioSource audio;
    public UnityEngine.AudioClip audioSound;
    public bool isLastGeneratingPoint;			// This generator will Decide when will gameFinish;
    [UnityEngine.Tooltip("if 'isLastGeneratingPoint = true'")]
    public UnityEngine.AudioClip[] soundOnGameEnd;
    [UnityEngine.Tooltip("if 'genUnlimitedObjects = true'")]
    public float minimumGenTime = 5.0f;         // Time between generation 1 parcial.
    [UnityEngine.Tooltip("if 'genUnlimitedObjects = true'")]
    public float maximumGenTime = 10.0f;        // Time between generation 2 parcial.
    /// <summary>
    /// Next Time.time at which timed generation fires; set in Start and after each timed batch.
    /// </summary>
    private float genTime = 10.0f;
    private GenPoints objGenPoint;

    void Start()
    {
        objTerrainHandler = new TerrainHandler(1.5f);
        // Se generar a todas luego, sino determinar un delay.
        if (!this.genUnlimitedObjects && !this.genOnTrigger)
        {
            GenerateObjects();
        }
        else
        {
            // With genOnTrigger set, this timer is never read, because Update's timed branch
            // requires genOnTrigger false; setting both flags leaves spawning to the trigger
            // alone.
            genTime = UnityEngine.Time.time + UnityEngine.Random.Range(minimumGenTime, maximumGenTime);
        }
    }

    void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (genOnTrigger && !isTriggerDone && other.gameObject.tag == playerTag)
        {
            isTriggerDone = true;
            GenerateObjects();
            if (audio != null)
            {
                audio.clip = this.audioSound;
                audio.Play();
            }
        }
    }

    void Update()
    {
        // The end check runs only after the trigger has fired. Once no object tagged enemyTag
        // remains, the game ends: the end sound plays once and the return skips timed generation
        // for that frame.
        if (isLastGeneratingPoint && isTriggerDone && !isGameEnd)
        {
            UnityEngine.GameObject[] enemigos;
            // Searched every frame from the trigger until the game ends.
            enemigos = UnityEngine.GameObject.FindGameObjectsWithTag(enemyTag);
            if (enemigos.Length == 0)
            {
                isGameEnd = true;
                // With an empty soundOnGameEnd the game still ends, only without a sound.
                if (soundOnGameEnd.Length > 0)
                {
                    audio.Stop();
                    audio.PlayOneShot(soundOnGameEnd[UnityEngine.Random.Range(0, soundOnGameEnd.Length)]);
                }
                return;
            }
        }

        if (genUnlimitedObjects && !genOnTrigger && genTime <= UnityEngine.Time.time)
        {
            // The timer is rearmed before generating, so a batch skipped by the pause check in
            // GenerateObjects is dropped, not retried next frame.
            genTime = UnityEngine.Time.time + UnityEngine.Random.Range(minimumGenTime, maximumGenTime);
            GenerateObjects();
        }
    }

    void GenerateObjects()
    {
        if (FPSController.isPause)
        {
            return;
        }

        int objLoops = 0;
        int iLoops = 0;
        UnityEngine.Vector3 tempPos;

        for (objLoops = 0; objLoops < genratePoints.Length; objLoops++)
        {
            objGenPoint = genratePoints[objLoops];
            // Integer Random.Range excludes the max: with the defaults 5 and 10 a point gets 5 to
            // 9 objects, and equal bounds give exactly that count.
            int randomTotal = UnityEngine.Random.Range(objGenPoint.totalObjsToGenMin, objGenPoint.totalObjsToGenMax);
            totalGenerated += randomTotal;
            for (iLoops = 0; iLoops < randomTotal; iLoops++)
            {
                // X and Z offsets are drawn separately within ±posRadius, so spots fill a square
                // rather than a ring: with posRadius 7 an offset of (0.3, 0, -6.8) can occur,
                // nearer than genRadiusMin 5.
                float posRadius = UnityEngine.Random.Range(objGenPoint.genRadiusMin, objGenPoint.genRadiusMax);
                // With terrain checking off, objects keep the genPoint's height instead of sitting
                // one unit above the ground.
                if (checkTerrainHeight)
                {
                    tempPos = objTerrainHandler.TerrainFloor(objGenPoint.genPoint.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-posRadius, posRadius), 0, UnityEngine.Random.Range(-posRadius, posRadius)));
                }
                else
                {
                    tempPos = objGenPoint.genPoint.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-posRadius, posRadius), 0, UnityEngine.Random.Range(-posRadius, posRadius));
                }

                UnityEngine.Transform[] walkPointsArr = null;
                if (objGenPoint.walkPoints != null && objGenPoint.walkPoints.Length > 0)
                {
                    // One WalkRoot is picked at random for each object; the array stays null when
                    // the point has none.
                    walkPointsArr = objGenPoint.walkPoints[UnityEngine.Random.Range(0, objGenPoint.walkPoints.Length)].walkPoints;
                }
                GenObj(tempPos, objGenPoint.objsToGen[UnityEngine.Random.Range(0, objGenPoint.objsToGen.Length)], walkPointsArr);
            }
        }
    }

    void GenObj(UnityEngine.Vector3 genPosition, UnityEngine.GameObject objToGenerate, UnityEngine.Transform[] walkPoints)
    {
        // Make the generation to aren't near to tree objects.
        if (objTerrainHandler.IsNearToTree(genPosition))
        {
            // A spot near a tree is moved by up to one unit on x and z, snapped to the floor again
            // even when checkTerrainHeight is off, and retried by recursion until IsNearToTree
            // returns false.
            GenObj(objTerrainHandler.TerrainFloor(genPosition + new UnityEngine.Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f))), objToGenerate, walkPoints);
        }
        else
        {
            // Only the rotation about the vertical axis is random.
            UnityEngine.Object.Instantiate(objToGenerate, genPosition, UnityEngine.Quaternion.Euler(0f, UnityEngine.Random.Range(0f, 360f), 0f));
        }
    }

    void OnDrawGizmosSelected()
    {
        GenPoints genPoin;

        int i = 0;

        for (i = 0; i < genratePoints.Length; i++)
        {
            genPoin = genratePoints[i];
            UnityEngine.Gizmos.color = UnityEngine.Color.blue;
            // Blue marks genRadiusMin and red marks genRadiusMax; the actual spread is the square
            // drawn in GenerateObjects, reaching past the red sphere at its corners.
            UnityEngine.Gizmos.DrawWireSphere(genPoin.genPoint.position, genPoin.genRadiusMin);
            UnityEngine.Gizmos.color = UnityEngine.Color.red;
            UnityEngine.Gizmos.DrawWireSphere(genPoin.genPoint.position, genPoin.genRadiusMax);
        }
    }
}

/// <summary>
/// Terrain queries used by ObjectGenerator; the ray, hit and loop fields are scratch state
/// overwritten on every call.
/// </summary>
public class TerrainHandler
{
    /// <summary>
    /// Serves as both the downward ray length and the tree proximity limit; the parameterless
    /// constructor keeps 1.5.
    /// </summary>
    private float treeDist = 1.5f;
    private UnityEngine.RaycastHit hit;
    private UnityEngine.Ray ray;
    private UnityEngine.Terrain myTerrain;
    private int treeCount = 0;
    private UnityEngine.Vector3 thisTreePos;
    private float thisTreeDist;
    private int treeCountLoop;

    public TerrainHandler(float distanceFromTree)
    {
        treeDist = distanceFromTree;
    }

    public TerrainHandler() { }

    /// <summary>
    /// True only when the ray cast straight down from the point hits a Terrain within treeDist
    /// and one of its trees lies within treeDist of the hit point.
    /// </summary>
    public bool IsNearToTree(UnityEngine.Vector3 point)
    {
        // Points from TerrainFloor sit one unit above the ground, so with treeDist 1.5 a point at
        // y 11 over ground at y 10 hits it; a point higher than treeDist above the ground misses
        // and counts as clear.
        ray = new UnityEngine.Ray(point, -UnityEngine.Vector3.up);
        if (UnityEngine.Physics.Raycast(ray, out hit, treeDist))
        {
            myTerrain = hit.collider.gameObject.GetComponent<UnityEngine.Terrain>();
            if (myTerrain != null)
            {
                treeCount = myTerrain.terrainData.treeInstances.Length;
                for (treeCountLoop = 0; treeCountLoop < treeCount; treeCountLoop++)
                {
                    // Tree positions are stored normalized to the terrain, so they are scaled by
                    // terrainData.size and offset by the terrain origin: (0.5, 0, 0.25) on a 1000
                    // x 600 x 1000 terrain at the origin lands at (500, 0, 250).
                    thisTreePos = UnityEngine.Vector3.Scale(myTerrain.terrainData.treeInstances[treeCountLoop].position, myTerrain.terrainData.size) + myTerrain.transform.position;
                    // The distance is three-dimensional, so a height difference between the tree
                    // base and the hit point also counts.
                    thisTreeDist = UnityEngine.Vector3.Distance(thisTreePos, hit.point);
                    if (thisTreeDist <= treeDist)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public UnityEngine.Vector3 TerrainFloor(UnityEngine.Vector3 position)
    {
        // Casting from 100 units above the position lets the ray start above any ground lower than
        // that.
        UnityEngine.RaycastHit terrainHeight = PositionOnTerrain(position + UnityEngine.Vector3.up * 100);
        // If nothing is hit, the point stays at the cast start, so y comes out as position.y +
        // 101.
        return new UnityEngine.Vector3(position.x, terrainHeight.point.y + 1.0f, position.z);
    }

    private UnityEngine.RaycastHit PositionOnTerrain(UnityEngine.Vector3 position)
    {
        UnityEngine.RaycastHit groundHit = new UnityEngine.RaycastHit();

        groundHit.point = position;
        // With no Terrain in the scene, no ray is cast and the start point is returned unchanged.
        if (UnityEngine.Object.FindObjectOfType(typeof(UnityEngine.Terrain)))
        {
            UnityEngine.Terrain terrain = (UnityEngine.Terrain)UnityEngine.Object.FindObjectOfType(typeof(UnityEngine.Terrain));
            if (terrain)
            {
                UnityEngine.RaycastHit hit;

                // Physics.Raycast reports the first collider below, which need not be the terrain.
                if (UnityEngine.Physics.Raycast(position, -UnityEngine.Vector3.up, out hit))
                {
                    groundHit = hit;
                }
            }
            else
            {
                UnityEngine.Debug.Log("No Terrain");
            }
        }
        return groundHit;
    }
}
