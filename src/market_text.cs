/*
 * Runs the shop screen. Start loads every item from Item_Manager's all_items into parallel lists,
 * labels the buttons and saves the icons. UI callbacks then pass an item id. ShowItemDesctiption
 * fills the detail panel, and PurchaseItem charges the current runner and adds the item to their
 * inventory. The scene must contain GAME_MANAGER, ITEM_MANAGER and PLAYER_MANAGER objects before
 * Start runs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class market_text : MonoBehaviour {

    Manager GM;
    Item_Manager IM;
    player_manager PM;

    /// <summary>
    /// These four lists are parallel. Index i in each one is the item at position i in
    /// IM.all_items, and that is the id the buttons pass in.
    /// </summary>
    List<string> itemDescriptions = new List<string>();
    List<string> itemNames = new List<string>();
    List<int> itemCosts = new List<int>();
    List<int> itemStocks = new List<int>();

    [SerializeField]
    Button[] item_buttons;
    [SerializeField]
    Image[] item_images;
    [SerializeField]
    GameObject quitPanel;
    Sprite[] image_sprites;

    public GameObject main_image;

    [SerializeField]
    Text itemText;
    [SerializeField]
    Text costText;
    [SerializeField]
    Text playerMoney;

    [SerializeField]
    Text angleName;
    [SerializeField]
    Text angleCost;
    [SerializeField]
    Text stockText;

    // Use this for initialization
    void Start () {
        GM = GameObject.Find("GAME_MANAGER").GetComponent<Manager>();
        IM = GameObject.Find("ITEM_MANAGER").GetComponent<Item_Manager>();
        PM = GameObject.Find("PLAYER_MANAGER").GetComponent<player_manager>();

        image_sprites = new Sprite[6];

        for (int i = 0; i < IM.all_items.Length; i++)
        {
            item anitem = IM.all_items[i].GetComponent<item>(); //store components

            item_buttons[i].GetComponentInChildren<Text>().text = anitem.GetName();
            itemDescriptions.Add(anitem.GetDesc());
            itemNames.Add(anitem.GetName());
            itemCosts.Add(anitem.GetCost());
            itemStocks.Add(anitem.GetStock());
            
            // The icon is cached here so ShowItemDesctiption can place it on main_image later.
            image_sprites[i] = item_images[i].sprite; //save ICONS
        }

        HideItemDescription();
        UpdatePlayerMoneyText();
    }
	
	// Update is called once per frame
	void Update () {
        // GetKey is true on every frame the key is held, so the panel is set active again each
        // frame. ClosePanel hides it once the key is released.
        if (Input.GetKey(KeyCode.Escape))
        {
            quitPanel.SetActive(true);
        }
    }

    public void PurchaseItem(int id)
    {
        // A purchase needs three things: enough cash, fewer than 3 items held, and stock left. For
        // example, with cash 50, a cost of 40, 2 items held and a stock of 1, the purchase goes
        // through. The stock then drops to 0, which blocks the next attempt.
        if (PM.GetCurrentRunner().R_GetCash() >= itemCosts[id] && IM.GetCurrentPlayerInv(PM.currentRunnerNum).Count < 3 && itemStocks[id] > 0)
        {
            IM.AddItem(PM.currentRunnerNum, id);
            PM.GetCurrentRunner().R_LoseCash(itemCosts[id]);
            // The cached count drives the stock text on this screen, while LoseStock updates the
            // item component. Both must change together or the display drifts.
            itemStocks[id]--;
            IM.all_items[id].GetComponent<item>().LoseStock();

            UpdatePlayerMoneyText(id);
            // This clears the selection so the pressed button is no longer the selected UI
            // element.
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    public void ShowItemDesctiption(int id)
    {
        itemText.text = itemDescriptions[id];
        costText.text = "Cost: $" + itemCosts[id];
        angleCost.text = "$" + itemCosts[id];
        stockText.text = "In Stock: " + itemStocks[id];
        angleName.text = itemNames[id];
        main_image.SetActive(true);
        main_image.GetComponent<Image>().sprite = image_sprites[id];
    }

    public void HideItemDescription()
    {
        itemText.text = "";
        costText.text = "";
        angleName.text = "";
        angleCost.text = "";
        stockText.text = "";
        main_image.SetActive(false);
    }

    /// <summary>
    /// This overload also refreshes the stock line for the item just bought.
    /// </summary>
    public void UpdatePlayerMoneyText(int itemID)
    {
        playerMoney.text = "You have: $" + PM.GetCurrentRunner().R_GetCash();
        stockText.text = "In Stock: " + itemStocks[itemID];
    }

    public void UpdatePlayerMoneyText()
    {
        playerMoney.text = "You have: $" + PM.GetCurrentRunner().R_GetCash();
    }

    public void GoBack()
    {
        GM.ChangeScenes("pregame");
    }

    public void ExitGame()
    {
        GM.ReturnToMenu();
    }

    public void ClosePanel()
    {
        quitPanel.SetActive(false);
    }
}
