/*
 * Fills the area around the main camera with food and bacteria once, at Start: veg, then meat,
 * then bacteria prefabs, each with its own inspector count. With the defaults that is 3500 + 3500
 * + 10000 = 17000 objects created in a single frame. Nothing happens after Start, since Update is
 * empty.
 */
using UnityEngine;

public class FoodController : MonoBehaviour
{
    public GameObject foodMeat;
    public GameObject foodVeg;
    public GameObject bacteria1;
    public int foodVegSpawnAmount = 3500;
    public int foodMeatSpawnAmount = 3500;
    public int foodBacteriaSpawnAmount = 10000;
    Vector2 spawnLocation;

    public Camera mainCamera;

    void Start()
    {

        for (int i = 0; i < foodVegSpawnAmount; i++)
        {
            // A random point up to 400 units from the camera position on each axis; the camera's
            // position is read anew for every object.
            spawnLocation = new Vector2(Random.Range(mainCamera.transform.position.x + 400, mainCamera.transform.position.x + -400), Random.Range(mainCamera.transform.position.y + 400, mainCamera.transform.position.y + -400));
            Instantiate(foodVeg, spawnLocation, Quaternion.identity);

        }
        for (int i = 0; i < foodMeatSpawnAmount; i++)
        {
            spawnLocation = new Vector2(Random.Range(mainCamera.transform.position.x + 400, mainCamera.transform.position.x + -400), Random.Range(mainCamera.transform.position.y + 400, mainCamera.transform.position.y + -400));
            Instantiate(foodMeat, spawnLocation, Quaternion.identity);

        }
        for (int i = 0; i < foodBacteriaSpawnAmount; i++)
        {
            spawnLocation = new Vector2(Random.Range(mainCamera.transform.position.x + 400, mainCamera.transform.position.x + -400), Random.Range(mainCamera.transform.position.y + 400, mainCamera.transform.position.y + -400));

            Instantiate(bacteria1, spawnLocation, Quaternion.identity);
        }
    }

    void Update()
    {
    }
}
