/*
 * Scatters the three enemy prefabs once, at Start, in a square around the main camera's position
 * at that moment. Each prefab gets its own loop and count from the inspector, and a count of zero
 * or less spawns none of it. Every spawned enemy uses the identity rotation and gets its behaviour
 * from its own components.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public GameObject enemy1;
    public GameObject enemy2;
    public GameObject enemy3;
    public int enemy1SpawnAmount = 10;
    public int enemy2SpawnAmount = 10;
    public int enemy3SpawnAmount = 1;
    Vector2 spawnLocation;

    public Camera mainCamera;

    private void Start()
    {
        for (int i = 0; i < enemy1SpawnAmount; i++)
        {
            // Each axis is drawn between the camera coordinate plus 400 and minus 400, giving an
            // 800-unit square centred on the camera.
            spawnLocation = new Vector2(Random.Range(mainCamera.transform.position.x + 400, mainCamera.transform.position.x + -400), Random.Range(mainCamera.transform.position.y + 400, mainCamera.transform.position.y + -400));
            Instantiate(enemy1, spawnLocation, Quaternion.identity);

        }
        for (int i = 0; i < enemy2SpawnAmount; i++)
        {
            spawnLocation = new Vector2(Random.Range(mainCamera.transform.position.x + 400, mainCamera.transform.position.x + -400), Random.Range(mainCamera.transform.position.y + 400, mainCamera.transform.position.y + -400));
            Instantiate(enemy2, spawnLocation, Quaternion.identity);

        }
        for (int i = 0; i < enemy3SpawnAmount; i++)
        {
            spawnLocation = new Vector2(Random.Range(mainCamera.transform.position.x + 400, mainCamera.transform.position.x + -400), Random.Range(mainCamera.transform.position.y + 400, mainCamera.transform.position.y + -400));
            Instantiate(enemy3, spawnLocation, Quaternion.identity);

        }

    }
}
