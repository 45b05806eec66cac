using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns new enemy instances on demand until the limit is reached, waiting delay seconds between
/// spawns.
/// </summary>
public class ZombieGenerator : MonoBehaviour
{
    public GameObject _gameObject;
    public float riseRadius;
    public float delay;
    public int limit;
    GameObject finalObject;
    GameObject player;
    Vector3 locationV;
    Vector3 randomDirection;
    NavMeshHit hit;
    public float walkRadius; 
    int limitCounter;
    Coroutine instRoutine;
    public static ZombieGenerator Instance
    {
        get;
        private set;
    }
    void Awake(){
		player = GameObject.FindGameObjectWithTag ("Player");
        Instance = this;
    }

    IEnumerator Inst()
    {
        // Spawns exactly limit enemies, for example limit 5 gives 5.
        while (limitCounter < limit) {
            locationV = this.randomDirection;
            this.randomDirection = Random.insideUnitSphere * walkRadius;
            this.randomDirection += this.transform.position;
            // Overwrites the sphere sample; only this square offset of 0 to riseRadius on x and z
            // is used.
            this.randomDirection = new Vector3(transform.position.x + Random.Range(0f, riseRadius), transform.position.y, transform.position.z + Random.Range(0f, riseRadius));
            // An enemy is placed only where the sample finds the navmesh; otherwise it tries again
            // next frame.
            if (randomDirection != this.locationV & randomDirection != player.transform.position && NavMesh.SamplePosition(randomDirection, out hit, this.walkRadius, 1)) {
                finalObject = Instantiate(_gameObject) as GameObject;
				finalObject.transform.position = hit.position;
				yield return new WaitForSeconds(delay);
                limitCounter += 1;
            } else {
                yield return null;
            }
        }
        yield return null;
    }
    /// <summary>
    /// Starting again without stopping first runs a second spawning routine alongside the first.
    /// </summary>
    public void SetActive(bool isActive)
    {
        if (isActive)
        {
            locationV = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            instRoutine = StartCoroutine(Inst());
        }
        else
        {
            if (instRoutine != null)
                StopCoroutine(instRoutine);
        }
    }
}
