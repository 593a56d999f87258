/*
 * Recycles a road section. A random prefab is spawned at each point, and when the object tagged
 * MainCamera touches this collider the blocks are destroyed, the parent moves 120 units forward on
 * z and a new set is spawned.
 */
using UnityEngine;

public class DynamicStreet : MonoBehaviour {

	[SerializeField] Transform[] points;
    [SerializeField] GameObject[] prefabs;
    [SerializeField] GameObject WayStart_Delete;
    public float speed = 7f;
    GameObject[] blockobjects;
    void Start()
    {
        blockobjects = new GameObject[points.Length];
        spawnobjects();
    }


    void Update () {



    }
    private void OnCollisionEnter(Collision collision) {

        if (collision.transform.tag =="MainCamera") {

            destroyobjects();
            // Spawned blocks aren't parented, so they are destroyed before the move; points are
            // read after it, so if they sit under this parent the new set lands 120 units further
            // on.
            transform.parent.position += new Vector3(0,0, 120);
            spawnobjects();
            WayStart_Delete.gameObject.SetActive(false);
            }
        
    }
    void spawnobjects() {
        for (int i = 0; i < points.Length; i++)
        {
            // Int Random.Range excludes its upper bound, so x runs from 0 to prefabs.Length minus
            // one.
            int x = Random.Range(0, prefabs.Length);
            if (x!=prefabs.Length)
            {
                blockobjects[i] = Instantiate(prefabs[x], points[i].transform.position, Quaternion.identity);

            }

        }



    }
    void destroyobjects() {
        foreach (GameObject block in blockobjects)
        {
            Object.Destroy(block);
        }
    }
}
