/*
 * Runs a livestock market and production loop whose whole state lives in PlayerPrefs. Buying an
 * animal spends Coins, raises the owned count and the pending-output count, and sets a buy flag.
 * Once any animal is owned, Update starts a repeating timer, and each tick adds one pending unit
 * per flagged animal type. Pending counts appear as produce amounts and sale values, and selling
 * pays the value into Coins and zeroes that count. When a body tagged Player or Player2 enters the
 * trigger, that body is frozen and the market panel opens; cross_btnclicked releases both bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class MilkEggManagement : MonoBehaviour {
    /// <summary>
    /// Found in Start under the objects tagged Player and Player2. Both tags must exist in the
    /// scene, or Start throws before any label is filled.
    /// </summary>
    private Rigidbody player;
    private Rigidbody player2;
    /// <summary>
    /// Coin cost of one animal of each type. It is shown with a trailing dollar sign and checked
    /// against Coins in the matching buy method.
    /// </summary>
    public int Price_Chicken, Price_Cow, Price_Pig, Price_Goat, Price_SpecialChicken, Price_Peacock;
    public Text chickenprice, cowprice, pigprice, goatprice, specialchcikenprice, peacockprice, boughtchicken, boughtcow, boughtpig, boughtgoat, boughtspecialchicken,boughtpeacock;
    public Text eggproduced_chicken, milkproduced_cow, meatproduced_pig, meatproduced_goat, eggproduced_specialchicken, meatproduced_peacock;
    public Text Sell_chickenegg, Sell_cowmilk, Sell_pigmeat, Sell_goatmeat, Sell_Specialchickeneggs,Sell_peacockmeat;
    public Text Coins;
    /// <summary>
    /// Seconds before the first production tick and between later ticks.
    /// </summary>
    public float Delaytime;
    public GameObject CowMilkPanel;
    public GameObject TradePanel;
    public GameObject Shop;
    public GameObject Controller;
    /// <summary>
    /// Counts the production ticks so far. The tick at count 0 adds nothing, so output starts one
    /// period late.
    /// </summary>
    private int count = 0;
    /// <summary>
    /// Stays true until the repeating timer starts, so Update starts it at most once for this
    /// component.
    /// </summary>
    private bool trigger = true;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Rigidbody>();
        player2 = GameObject.FindGameObjectWithTag("Player2").GetComponentInChildren<Rigidbody>();
        Coins.text = PlayerPrefs.GetInt("Coins").ToString();
        chickenprice.text = (Price_Chicken) + "$";
        cowprice.text = (Price_Cow) + "$";
        pigprice.text = (Price_Pig) + "$";
        goatprice.text = (Price_Goat) + "$";
        specialchcikenprice.text = (Price_SpecialChicken) + "$";
        peacockprice.text = (Price_Peacock) + "$";

        boughtchicken.text = PlayerPrefs.GetInt("Chicken").ToString();
        boughtcow.text = PlayerPrefs.GetInt("Cow").ToString();
        boughtgoat.text = PlayerPrefs.GetInt("Goat").ToString();
        boughtpig.text = PlayerPrefs.GetInt("Pig").ToString();
        boughtspecialchicken.text = PlayerPrefs.GetInt("SpecialChicken").ToString();
        boughtpeacock.text = PlayerPrefs.GetInt("Peacock").ToString();

        // Produce shown equals the pending count times a per-type yield: 3 eggs per chicken unit,
        // 10 milk per cow, 4 meat per pig, 2 per goat and per peacock, and 6 eggs per special
        // chicken.
        eggproduced_chicken.text = (PlayerPrefs.GetInt("count_chickenbought") * 3).ToString();
        milkproduced_cow.text = (PlayerPrefs.GetInt("count_cowbought") * 10).ToString();
        meatproduced_pig.text = (PlayerPrefs.GetInt("count_pigbought") * 4).ToString();
        meatproduced_goat.text = (PlayerPrefs.GetInt("count_goatbought")*2).ToString();
        meatproduced_peacock.text = (PlayerPrefs.GetInt("count_peacockbought") * 2).ToString();
        eggproduced_specialchicken.text = (PlayerPrefs.GetInt("count_specialchickenbought") * 6).ToString();

        // Sale value per pending unit is chicken 3, cow 40, pig 80, goat 80, special chicken 6 and
        // peacock 60. For example, 2 pending cow units show Sell 80. These amounts match what the
        // Sell methods pay.
        Sell_chickenegg.text = "Sell "+ (PlayerPrefs.GetInt("count_chickenbought") * 3).ToString();
        Sell_cowmilk.text = "Sell " + (PlayerPrefs.GetInt("count_cowbought") * 10*4).ToString();
        Sell_pigmeat.text = "Sell " + (PlayerPrefs.GetInt("count_pigbought") * 40 * 2).ToString();
        Sell_goatmeat.text = "Sell " + (PlayerPrefs.GetInt("count_goatbought") * 20 * 4).ToString();
        Sell_Specialchickeneggs.text = "Sell " + (PlayerPrefs.GetInt("count_specialchickenbought") * 6).ToString();
        Sell_peacockmeat.text = "Sell " + (PlayerPrefs.GetInt("count_peacockbought") * 20 * 3).ToString();

    }
    void Update()
    {
        // Checks the stored animal counts every frame until one is above zero, then starts the
        // timer. Example with Delaytime 5: the first tick at 5 s adds nothing, the first unit
        // arrives at 10 s, and then one arrives every 5 s.
        if ((PlayerPrefs.GetInt("Chicken") > 0 && trigger)|| (PlayerPrefs.GetInt("Cow") > 0 && trigger)|| (PlayerPrefs.GetInt("Goat") > 0 && trigger)|| (PlayerPrefs.GetInt("Pig") > 0 && trigger)|| (PlayerPrefs.GetInt("SpecialChicken") > 0 && trigger) || (PlayerPrefs.GetInt("Peacock") > 0 && trigger))
        {
            InvokeRepeating("ProduceMeatEgggs", Delaytime, Delaytime);
            trigger = false;
        }
    }
    void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Player")
        {
            // A kinematic body stops physics from moving the player while the panel is open.
            // cross_btnclicked turns this back off.
            player.isKinematic = true;
            CowMilkPanel.SetActive(true);
            Controller.SetActive(false);
            

            // Trade is saved as 1 after the first visit, so the trade panel opens by itself only
            // once across sessions.
            if (PlayerPrefs.GetInt("Trade") == 0)
            {
                TradePanel.SetActive(true);
                PlayerPrefs.SetInt("Trade", 1);
            }
        }
        // The Player2 branch opens the same panels but leaves Controller active.
        if (Other.tag == "Player2")
        {
            player2.isKinematic = true;
            CowMilkPanel.SetActive(true);
            if (PlayerPrefs.GetInt("Trade") == 0)
            {
                TradePanel.SetActive(true);
                PlayerPrefs.SetInt("Trade", 1);
            }
        }
    }
    /// <summary>
    /// Every buy method follows this pattern. When Coins is below the price, nothing is spent and
    /// the Shop panel opens instead.
    /// </summary>
    public void buychicken()
    {
        if (PlayerPrefs.GetInt("Coins") >= Price_Chicken)
        {
            // The pending count also rises, so a purchase yields one unit of produce at once. The
            // produce labels show it only after the next tick.
            PlayerPrefs.SetInt("count_chickenbought",PlayerPrefs.GetInt("count_chickenbought")+1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - Price_Chicken);
            PlayerPrefs.SetInt("Chicken", PlayerPrefs.GetInt("Chicken") + 1);
            boughtchicken.text = PlayerPrefs.GetInt("Chicken").ToString();
            UpdateCash();
            // No code in this class clears this flag. Once a chicken has been bought, every later
            // tick adds a chicken unit, even after a sale.
            PlayerPrefs.SetInt("buy_chicken", 1);
        }
		else 
		{
            Shop.SetActive(true);
        }
    }
    public void buycow()
    {
        if (PlayerPrefs.GetInt("Coins") >= Price_Cow)
        {
            PlayerPrefs.SetInt("count_cowbought", PlayerPrefs.GetInt("count_cowbought") + 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - Price_Cow);
            PlayerPrefs.SetInt("Cow", PlayerPrefs.GetInt("Cow") + 1);
            boughtcow.text = PlayerPrefs.GetInt("Cow").ToString();
            PlayerPrefs.SetInt("buy_cow", 1);
            UpdateCash();
        }
        else
        {
            Shop.SetActive(true);
        }
    }
    public void buypig()
    {
        if (PlayerPrefs.GetInt("Coins") >= Price_Pig)
        {
            PlayerPrefs.SetInt("count_pigbought", PlayerPrefs.GetInt("count_pigbought") + 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - Price_Pig);
            PlayerPrefs.SetInt("Pig", PlayerPrefs.GetInt("Pig") + 1);
            boughtpig.text = PlayerPrefs.GetInt("Pig").ToString();
            UpdateCash();
            PlayerPrefs.SetInt("buy_pig", 1);
        }
        else
        {
            Shop.SetActive(true);
        }
    }
    public void buygoat()
    {
        if (PlayerPrefs.GetInt("Coins") >= Price_Goat)
        {
            PlayerPrefs.SetInt("count_goatbought", PlayerPrefs.GetInt("count_goatbought") + 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - Price_Goat);
            PlayerPrefs.SetInt("Goat", PlayerPrefs.GetInt("Goat") + 1);
            boughtgoat.text = PlayerPrefs.GetInt("Goat").ToString();
            UpdateCash();
            PlayerPrefs.SetInt("buy_goat", 1);
        }
        else
        {
            Shop.SetActive(true);
        }
    }
    public void buyspecialchicken()
    {
        if (PlayerPrefs.GetInt("Coins") >= Price_SpecialChicken)
        {
            PlayerPrefs.SetInt("count_specialchickenbought", PlayerPrefs.GetInt("count_specialchickenbought") + 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - Price_SpecialChicken);
            PlayerPrefs.SetInt("SpecialChicken", PlayerPrefs.GetInt("SpecialChicken") + 1);
            boughtspecialchicken.text = PlayerPrefs.GetInt("SpecialChicken").ToString();
            UpdateCash();
            PlayerPrefs.SetInt("buy_specialchicken", 1);
        }
        else
        {
            Shop.SetActive(true);
        }
    }
    public void buypeacock()
    {
        if (PlayerPrefs.GetInt("Coins") >= Price_Peacock)
        {
            PlayerPrefs.SetInt("count_peacockbought", PlayerPrefs.GetInt("count_peacockbought") + 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - Price_Peacock);
            PlayerPrefs.SetInt("Peacock", PlayerPrefs.GetInt("Peacock") + 1);
            boughtpeacock.text = PlayerPrefs.GetInt("Peacock").ToString();
            UpdateCash();
            PlayerPrefs.SetInt("buy_peacock", 1);
        }
        else
        {
            Shop.SetActive(true);
        }
    }
    /// <summary>
    /// Copies the stored Coins value into the label. It runs after every purchase and sale, so the
    /// label matches the saved value.
    /// </summary>
    public void UpdateCash()
    {
        Coins.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    /// <summary>
    /// Called by the repeating timer. It adds one pending unit per flagged animal type, no matter
    /// how many of that animal are owned. It then refreshes all produce and sale labels.
    /// </summary>
    public void ProduceMeatEgggs()
    {
           // Skips the additions on the very first tick only, because count is still 0 there.
           if(count>0)
        { 
        if (PlayerPrefs.GetInt("buy_chicken") == 1)
        {
            PlayerPrefs.SetInt("count_chickenbought", PlayerPrefs.GetInt("count_chickenbought") + 1);
        }
        if (PlayerPrefs.GetInt("buy_pig") == 1)
        {
            PlayerPrefs.SetInt("count_pigbought", PlayerPrefs.GetInt("count_pigbought") + 1);
        }
        if (PlayerPrefs.GetInt("buy_goat") == 1)
        {
            PlayerPrefs.SetInt("count_goatbought", PlayerPrefs.GetInt("count_goatbought") + 1);
        }
        if (PlayerPrefs.GetInt("buy_peacock") == 1)
        {
            PlayerPrefs.SetInt("count_peacockbought", PlayerPrefs.GetInt("count_peacockbought") + 1);
        }
        if (PlayerPrefs.GetInt("buy_specialchicken") == 1)
        {
            PlayerPrefs.SetInt("count_specialchickenbought", PlayerPrefs.GetInt("count_specialchickenbought") + 1);
        }
        if (PlayerPrefs.GetInt("buy_cow") == 1)
        {
            PlayerPrefs.SetInt("count_cowbought", PlayerPrefs.GetInt("count_cowbought") + 1);
        }
    }
        count++;

        // The same multipliers as in Start are used here. For example, count_chickenbought 4 shows
        // 12 eggs and Sell 12.
        eggproduced_chicken.text = (PlayerPrefs.GetInt("count_chickenbought") * 3).ToString();
        milkproduced_cow.text = (PlayerPrefs.GetInt("count_cowbought") * 10).ToString();
        meatproduced_pig.text = (PlayerPrefs.GetInt("count_pigbought") * 4).ToString();
        meatproduced_goat.text = (PlayerPrefs.GetInt("count_goatbought") * 2).ToString();
        eggproduced_specialchicken.text = (PlayerPrefs.GetInt("count_specialchickenbought") *6).ToString();
        meatproduced_peacock.text = (PlayerPrefs.GetInt("count_peacockbought") *2).ToString();

        Sell_chickenegg.text = "Sell " + (PlayerPrefs.GetInt("count_chickenbought") * 3).ToString();
        Sell_cowmilk.text = "Sell " + (PlayerPrefs.GetInt("count_cowbought") * 10 * 4).ToString();
        Sell_pigmeat.text = "Sell " + (PlayerPrefs.GetInt("count_pigbought") * 40 * 2).ToString();
        Sell_goatmeat.text = "Sell " + (PlayerPrefs.GetInt("count_goatbought") * 20 * 4).ToString();
        Sell_Specialchickeneggs.text = "Sell " + (PlayerPrefs.GetInt("count_specialchickenbought") * 6).ToString();
        Sell_peacockmeat.text = "Sell " + (PlayerPrefs.GetInt("count_peacockbought") * 20 * 3).ToString();
    }
    /// <summary>
    /// Each Sell method pays pending count times the sale multiplier into Coins, then zeroes the
    /// count and both of its labels.
    /// </summary>
    public void SellEgg_chicken()
    {
        // The guard reads the label, not the stored count. A count raised by a purchase since the
        // last tick is not sold while the label still reads 0.
        if (eggproduced_chicken.text != "0")
        { 
        eggproduced_chicken.text =  0.ToString();
        Sell_chickenegg.text = "Sell " + 0.ToString();
        // Example: a count of 5 adds 15 coins. The count is then reset to 0, so the same produce
        // cannot be sold twice.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (PlayerPrefs.GetInt("count_chickenbought") * 3));
        PlayerPrefs.SetInt("count_chickenbought", 0);
        UpdateCash();
    }
    }
    public void SellCow_milk()
    {
        if (milkproduced_cow.text != "0")
        {
            Sell_cowmilk.text = "Sell " + 0.ToString();
            milkproduced_cow.text = 0.ToString();
            // Cow milk pays 40 per pending unit, which is 4 for each of the 10 milk shown per
            // unit.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (PlayerPrefs.GetInt("count_cowbought") * 10*4));
            PlayerPrefs.SetInt("count_cowbought", 0);
            UpdateCash();
        }
    }
    public void SellPig_meat()
    {
        if (meatproduced_pig.text != "0")
        {
            Sell_pigmeat.text = "Sell " + 0.ToString();
            meatproduced_pig.text = 0.ToString();
            // Pig meat pays 80 per pending unit, which is 20 for each of the 4 meat shown per
            // unit.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (PlayerPrefs.GetInt("count_pigbought") * 40*2));
            PlayerPrefs.SetInt("count_pigbought", 0);
            UpdateCash();
        }
    }
    public void SellGoat_meat()
    {
        if (meatproduced_goat.text != "0")
        {
            Sell_goatmeat.text = "Sell " + 0.ToString();
            meatproduced_goat.text = 0.ToString();
            // Goat meat pays 80 per pending unit, which is 40 for each of the 2 meat shown per
            // unit.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (PlayerPrefs.GetInt("count_goatbought") * 20*4));
            PlayerPrefs.SetInt("count_goatbought", 0);
            UpdateCash();
        }
    }
    public void SellSpecialchicken_eggs()
    {
        if (eggproduced_specialchicken.text != "0")
        {
            Sell_Specialchickeneggs.text = "Sell " + 0.ToString();
            eggproduced_specialchicken.text = 0.ToString();
            // Special chicken eggs pay 6 per pending unit, which is 1 for each egg shown.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (PlayerPrefs.GetInt("count_specialchickenbought") * 6));
            PlayerPrefs.SetInt("count_specialchickenbought", 0);
            UpdateCash();
        }
    }
    public void Sellpeacock_meat()
    {
        if (meatproduced_peacock.text != "0")
        {
            Sell_peacockmeat.text = "Sell " + 0.ToString();
            meatproduced_peacock.text = 0.ToString();
            // 60 is the same 20 times 3 used for the peacock sale label.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (PlayerPrefs.GetInt("count_peacockbought") * 60));
            PlayerPrefs.SetInt("count_peacockbought", 0);
            UpdateCash();
        }
    }
    /// <summary>
    /// Releases both players no matter which one entered, and turns Controller back on. The market
    /// panel is not hidden here.
    /// </summary>
    public void cross_btnclicked()
    {
        player.isKinematic = false;
        player2.isKinematic = false;
        Controller.SetActive(true);
    }
}
