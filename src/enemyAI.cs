/*
 * Moves each enemy and applies contact effects according to its tag. In every physics step it
 * measures the distance to the player, and inside a per-tag range Enemy_1 and Enemy_3 chase while
 * Enemy_2 flees. Touching the player hurts it for Enemy_1 and Enemy_3, once on entry and again
 * after each further half second of contact. Enemy_2 is instead eaten for food and health. Health
 * is changed on the UIAndMenuScript found on the EventSystem object.
 */
using UnityEngine;

public class enemyAI : MonoBehaviour
{
    public float enemyHealth = 100f;
    public float enemyMoveSpeed = 2f;

    public float enemy1Damage = 10f;
    public float enemy3Damage = 34f;


    float distanceFromPlayer;
    /// <summary>
    /// Seconds of continuous contact between repeat hits; currentDamageTime accumulates toward it
    /// and is not reset when contact ends.
    /// </summary>
    float damageTime = 0.5f;
    float currentDamageTime;

    Transform Player;

    private GameObject playerObject;
    public PlayerController PlayerController;
    private GameObject UIObject;
    public UIAndMenuScript UIAndMenuScript;

    Rigidbody2D e_RigidBody;



    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();

    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        distanceFromPlayer = Vector2.Distance(transform.position, Player.position);

        playerObject = GameObject.Find("Player");
        PlayerController = playerObject.GetComponent<PlayerController>();
        

        if (gameObject.tag == "Enemy_1" && distanceFromPlayer < 7)
        {
            // The upgrades set the player's speed to 2 or 6, so exact comparison matches them. Any
            // other speed leaves enemyMoveSpeed at its last value, initially 2. At those speeds
            // Enemy_1 moves at 0.8 times the player's speed: 1.6 or 4.8.
            if(PlayerController.moveSpeed == 2f)
            {
                enemyMoveSpeed = 1.6f;
            }
            else if(PlayerController.moveSpeed == 6f)
            {
                enemyMoveSpeed = 4.8f;
            }
            transform.position = Vector2.MoveTowards(transform.position, Player.position, enemyMoveSpeed * Time.deltaTime);
            Vector2 direction = new Vector2(Player.position.x - transform.position.x, Player.position.y - transform.position.y);
            transform.up = direction;
        }
        else if (gameObject.tag == "Enemy_2" && distanceFromPlayer < 5)
        {
            if (PlayerController.moveSpeed == 2f)
            {
                enemyMoveSpeed = 1.8f;
            }
            else if (PlayerController.moveSpeed == 6f)
            {
                enemyMoveSpeed = 5f;
            }
            // A negative maximum step makes MoveTowards move away from the player, and the negated
            // direction turns the enemy to face away.
            transform.position = Vector2.MoveTowards(transform.position, Player.position, -1f * enemyMoveSpeed * Time.deltaTime);
            Vector2 direction = new Vector2(-1f*(Player.position.x - transform.position.x), -1f * (Player.position.y - transform.position.y));
            transform.up = direction;
        }
        else if(gameObject.tag == "Enemy_3" && distanceFromPlayer < 9)
        {
            if (PlayerController.moveSpeed == 2f)
            {
                enemyMoveSpeed = 1.8f;
            }
            else if (PlayerController.moveSpeed == 6f)
            {
                enemyMoveSpeed = 5f;
            }
            transform.position = Vector2.MoveTowards(transform.position, Player.position, enemyMoveSpeed * Time.deltaTime);
            Vector2 direction = new Vector2(Player.position.x - transform.position.x, Player.position.y - transform.position.y);
            transform.up = direction;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // These lookups also fill the fields that OnTriggerStay2D uses, since Unity reports the
        // entering contact before any stay.
        playerObject = GameObject.Find("Player");
        PlayerController = playerObject.GetComponent<PlayerController>();

        UIObject = GameObject.Find("EventSystem");
        UIAndMenuScript = UIObject.GetComponent<UIAndMenuScript>();

        if (collision.gameObject.tag == "Player" )
        {
            if (gameObject.tag == "Enemy_1")
            {
                print("Enemy 1 collision");
                UIAndMenuScript.HealthShow -= enemy1Damage;
            }
            else if (gameObject.tag == "Enemy_2")
            {
                print("Enemy 2 collision");
                // Enemy_2 is eaten: it is destroyed, and the player gains 3 food points and 10
                // health.
                Destroy(gameObject);
                PlayerController.FoodEaten += 3;
                UIAndMenuScript.HealthShow += 10;
            }
            else if (gameObject.tag == "Enemy_3")
            {
                print("Enemy 3 collision");
                UIAndMenuScript.HealthShow -= enemy3Damage;
            }
        }
        else if (collision.gameObject.tag == "Meat" || collision.gameObject.tag == "Veg" || collision.gameObject.tag == "Bacteria")
        {
            
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // For example, with a 0.02 second step the timer passes 0.5 after 26 calls, so a
            // lingering Enemy_3 deals 34 damage about twice a second on top of the entry hit.
            currentDamageTime += Time.deltaTime;
            if(gameObject.tag == "Enemy_1")
            {
                if(currentDamageTime > damageTime)
                {
                    print("Enemy 1 collision");
                    UIAndMenuScript.HealthShow -= enemy1Damage;
                    currentDamageTime = 0;
                }
            }
            else if(gameObject.tag == "Enemy_3")
            {
                if (currentDamageTime > damageTime)
                {
                    print("Enemy 3 collision");
                    UIAndMenuScript.HealthShow -= enemy3Damage;
                    currentDamageTime = 0;
                }
            }
        }
    }
}
