/*
 * Steers the player toward the mouse and tracks food eaten and predator rank. Speed and health are
 * owned by the UIAndMenuScript on the EventSystem object. Update copies them in each frame, and
 * eating writes health straight back to that script. Health at or below zero reloads the Main
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    
    Vector3 mousePosition;

    public float moveSpeed;
    public float playerHealth;

    public GameObject UI;
    public UIAndMenuScript UIScript;

    public int FoodEaten;
    public int PredatorRank;

    public Canvas UserInterface;


    void Start()
    {
        UI = GameObject.Find("EventSystem");
        UIScript = UI.GetComponent<UIAndMenuScript>();

    }

    void Update()
    {
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }

        // Because these are copied every frame, upgrades that change PlayerSpeed or HealthShow
        // take effect here within one frame.
        moveSpeed = UIScript.PlayerSpeed;
        playerHealth = UIScript.HealthShow;
    }

    void FixedUpdate()
    {

        mousePosition = Input.mousePosition;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        // Moves at most moveSpeed * deltaTime per physics step, then turns the sprite's up axis to
        // face the cursor.
        transform.position = Vector2.MoveTowards(transform.position, mousePosition, moveSpeed * Time.deltaTime);
        Vector2 direction = new Vector2(mousePosition.x - transform.position.x, mousePosition.y - transform.position.y);
        transform.up = direction;

        if (playerHealth <= 0)
        {
            Destroy(gameObject);
            print("Deaded!");

            SceneManager.LoadScene("Main");
        }
    }

    private void OnTriggerEnter2D(Collider2D collidedObject)
    {
        if (collidedObject.gameObject.tag == "Meat")
        {
            // Deactivating rather than destroying stops the food from triggering again. Meat adds
            // 10 rank and veg takes 10, and both add one food and 3 health.
            collidedObject.gameObject.SetActive(false);
            FoodEaten = FoodEaten + 1;
            PredatorRank = PredatorRank + 10;
            UIScript.HealthShow = UIScript.HealthShow + 3;
        }
        if (collidedObject.gameObject.tag == "Veg")
        {
            collidedObject.gameObject.SetActive(false);
            FoodEaten = FoodEaten + 1;
            PredatorRank = PredatorRank - 10;
            UIScript.HealthShow = UIScript.HealthShow + 3;
        }
    }
}
