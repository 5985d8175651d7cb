/*
 * Drives the HUD and the upgrade tree. Each frame it finds the Player object, copies its
 * PredatorRank and FoodEaten (shown as DNA points), shows HealthShow, and classes the rank as
 * Predator, Prey or Neutral. Button handlers open the skill tree panel for that class and buy
 * upgrades. Each upgrade checks the copied DNA count, then subtracts the cost from the player's
 * FoodEaten, so the new count shows after the next Update. PlayerSpeed and HealthShow live here
 * and are read back by the player and the enemies.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAndMenuScript : MonoBehaviour
{
    public GameObject Player;
    public GameObject SkillTreePanelBase;
    public GameObject SkillTreePanelPrey;
    public GameObject SkillTreePanelPredator;
    public GameObject SkillTrees;


    public float PlayerSpeed;
    
    public GameObject EyeUpgrade1;
    public GameObject NervesFilter;
    public GameObject BrainFilter;

    public GameObject NoEyes;


    public int DNAPointsValue;

    public PlayerController PlayerController;
    public int PredatorRank;

    public float HealthShow;

    public GameObject Eyes;
    public GameObject Nerves;
    public GameObject Brain;
    public GameObject Tentacles;

    public GameObject EyeButton;
    public GameObject NervesButton;
    public GameObject BrainButton;
    public GameObject TentaclesButton;
    public GameObject HardenedSkinButton;
    public GameObject BeakButton;
    public GameObject SizeIncreaseButton;
    public GameObject FinsButton;

    public string predatorstatus;

    public Text DNAPointsUI;
    public Text PredatorRankUI;
    public Text PredatorOrPrey;

    public Text NerveText;

    void Start()
    {
        // Health starts at 1, so the first hit from any damaging enemy ends the run unless food or
        // upgrades raise it first.
        HealthShow = 1;

    }
    void Update()
    {
        Player = GameObject.Find("Player");

        // Status Text
        PredatorOrPrey.text = predatorstatus;

        // The status text above is assigned before predatorstatus is recomputed below, so it shows
        // the previous frame's class.
        PlayerController = Player.GetComponent<PlayerController>();
        PredatorRank = PlayerController.PredatorRank;
        DNAPointsValue = PlayerController.FoodEaten;

        NerveText.text = HealthShow.ToString();

        // Rank 150 counts as Neutral and 151 as Predator; likewise -150 is Neutral and -151 is
        // Prey.
        if (PredatorRank > 150)
        {
            predatorstatus = "Predator";
        }
        else if (PredatorRank < -150)
        {
            predatorstatus = "Prey";
        }
        else if (PredatorRank >= -150 && PredatorRank <= 150)
        {
            predatorstatus = "Neutral";
        }

        //DNA POINTS UI
        DNAPointsUI.text = "DNA Points: " + DNAPointsValue;
    }

    public void Red()
    {
        SpriteRenderer MyRender = Player.GetComponent<SpriteRenderer>();
        MyRender.color = new Color(1.0f, 0f, 0f, 1.0f);
    }

    public void SkillTreeButton()
    {

        // Shows the skill tree container with exactly the one panel that matches the current rank,
        // using the same thresholds as Update.
        if (PredatorRank > 150)
        {
            predatorstatus = "Predator";


            SkillTrees.SetActive(true);
            SkillTreePanelPredator.SetActive(true);
            SkillTreePanelBase.SetActive(false);
            SkillTreePanelPrey.SetActive(false);

        }
        else if (PredatorRank < -150)
        {
            predatorstatus = "Prey";

            SkillTrees.SetActive(true);
            SkillTreePanelBase.SetActive(false);
            SkillTreePanelPredator.SetActive(false);
            SkillTreePanelPrey.SetActive(true);

        }
        else if (PredatorRank >= -150 && PredatorRank <= 150)
        {
            predatorstatus = "Neutral";


            SkillTrees.SetActive(true);
            SkillTreePanelPredator.SetActive(false);
            SkillTreePanelPrey.SetActive(false);
            SkillTreePanelBase.SetActive(true);
        }
    }
    public void SkillTreeExitButton()
    {
        SkillTrees.SetActive(false);
    }
    public void EyeUpgrade()
    {
        // The eye upgrade costs 1 point, hides its own button and reveals the nerve button. Nerves
        // (3) in turn reveal brain (4) and tentacles (5), so the chain must be bought in that
        // order.
        if (DNAPointsValue >= 1)
        {
            NoEyes.SetActive(false);
            EyeUpgrade1.SetActive(true);
            Eyes.SetActive(true);
            PlayerController.FoodEaten--;
            EyeButton.SetActive(false);
            NervesButton.SetActive(true);
        }
    }
    public void NerveUpgrade()
    {
        if (DNAPointsValue >= 3)
        {
            NervesFilter.SetActive(true);
            Nerves.SetActive(true);
            PlayerController.FoodEaten = PlayerController.FoodEaten - 3;
            NervesButton.SetActive(false);
            BrainButton.SetActive(true);
            TentaclesButton.SetActive(true);
        }
    }
    public void BrainUpgrade()
    {
        if (DNAPointsValue >= 4)
        {
            BrainFilter.SetActive(true);
            Brain.SetActive(true);
            PlayerController.FoodEaten = PlayerController.FoodEaten - 4;
            BrainButton.SetActive(false);
        }
    }
    public void TentacleUpgrade()
    {
        if (DNAPointsValue >= 5)
        {
            // Speeds 2 and 6 are the exact values enemyAI compares against to pick its own speeds.
            PlayerSpeed = 2;
            Tentacles.SetActive(true);
            PlayerController.FoodEaten = PlayerController.FoodEaten - 5;
            TentaclesButton.SetActive(false);
        }
    }
    public void SkinUpgrade()
    {
        if (DNAPointsValue >= 20)
        {
            HardenedSkinButton.SetActive(false);
            HealthShow = HealthShow + 10;
            PlayerController.FoodEaten = PlayerController.FoodEaten - 20;
        }
    }
    public void FinsUpgrade()
    {
        if (DNAPointsValue >= 20)
        {
            FinsButton.SetActive(false);
            PlayerSpeed = 6;
            PlayerController.FoodEaten = PlayerController.FoodEaten - 20;
        }
    }
}
