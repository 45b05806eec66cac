/*
 * Creates a pool of inactive enemy copies in Start. When an object tagged Player enters the
 * trigger, it activates them wave by wave at random navmesh points around this object, waiting
 * delay seconds after each wave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZGenerator : MonoBehaviour
{
    public float delay = 50.0f;
    public GameObject _gameObject;
    public int waves = 3;
    public int enemyAmount = 3;
    public float innerRadius = 50f;
    public float riseRadius = 100f;
    GameObject finalObject;
    NavMeshHit hit;
    Vector3 enemyLocation;
    List<GameObject> zList;
    int wavesCounter = 0;
    int enemyCounter = 0;
    int counter;
    void Start() {
        zList = new List<GameObject>();
        // The pool holds waves times enemyAmount copies, for example 3 times 3 gives 9.
        for (int i = 0; i < waves * enemyAmount; i++)
        {
            finalObject = Instantiate(_gameObject) as GameObject;
            finalObject.SetActive(false);
            zList.Add(finalObject);
        }
    }
    /// <summary>
    /// Each wave places enemyAmount enemies, and the delay also runs after the last wave.
    /// </summary>
    IEnumerator ZGen() {
        while (wavesCounter < waves)
        {
            counter = 0;
            // Retries random points until enemyAmount valid ones are found, one try a frame after
            // a miss.
            while(counter < enemyAmount)
            {
                // Candidates lie in a square of half-side riseRadius centred on this object, at
                // its height.
                enemyLocation = new Vector3(transform.position.x + Random.Range(-riseRadius, riseRadius), transform.position.y, transform.position.z + Random.Range(-riseRadius, riseRadius));
                // A point is used only if navmesh area 1 lies within 10 units and the candidate is
                // more than innerRadius from the centre. The distance is checked on the random
                // point, not on the sampled one.
                if (NavMesh.SamplePosition(enemyLocation, out hit, 10.0f, 1) && Vector3.Distance(enemyLocation, transform.position) > innerRadius)
                {
                    // enemyCounter runs through the pool across waves: with enemyAmount 3, the
                    // second wave uses entries 3 to 5.
                    zList[enemyCounter].transform.position = hit.position;
                    zList[enemyCounter].transform.rotation = transform.rotation;
                    zList[enemyCounter].SetActive(true);
                    Debug.Log("Generated...");
                    enemyCounter++;
                    counter++;
                } else
                {
                    Debug.Log("Not generated...");
                    yield return null;
                }
            }
            wavesCounter++;
            yield return new WaitForSeconds(delay);
            Debug.Log("wavesCounter " + wavesCounter + "   Waves " + waves + "    enemyCounter " + enemyCounter);
        }
        yield return null;
    }
    void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.tag == "Player")
        {
            // Each Player entry starts another run. All runs share the wave, enemy and per-wave
            // counters.
            StartCoroutine(ZGen());
            Debug.Log("ZGen " + transform.name);
        }
    }
}
