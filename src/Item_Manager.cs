/*
 * Keeps the catalogue of item objects and four runner inventories, and survives scene loads. Start
 * numbers each catalogue item by its array index, so an item's id is also the key for SearchItem,
 * GetItemCost and AddItem. Inventories hold references to those catalogue components rather than
 * separate objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_Manager : MonoBehaviour
{
    public GameObject[] all_items;

    public List<item> p1Inventory = new List<item>();
    public List<item> p2Inventory = new List<item>();
    public List<item> p3Inventory = new List<item>();
    public List<item> p4Inventory = new List<item>();

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // After this loop, all_items[i] carries id i. Lookups by id depend on this ordering, so
        // reordering the array changes every id.
        for(int i = 0; i < all_items.Length; i++) //Set each item id to its index
        {
            all_items[i].GetComponent<item>().SetId(i);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public GameObject SearchItem(int s) //Get the item from the id key
    {
        return all_items[s];
    }

    public int GetItemCost(int id)
    {
        return all_items[id].GetComponent<item>().GetCost();
    }

    /// <summary>
    /// Runner numbers 0 to 3 map to p1 through p4. Any other number returns null, so callers must
    /// stay in that range.
    /// </summary>
    public List<item> GetCurrentPlayerInv(int currentRunner)
    {
        switch (currentRunner)
        {
            case 0:
                return p1Inventory;
            case 1:
                return p2Inventory;
            case 2:
                return p3Inventory;
            case 3:
                return p4Inventory;
            default:
                return null;
        }
    }


    void TestAddThree() //Force add three items to the temp inventory
    {
        // Random.Range with ints excludes the maximum, so indices run from 0 to 4. Both p1 and p2
        // receive the same three picks.
        int itemID = Random.Range(0,5);
        item itemOne = all_items[itemID].GetComponent<item>();
        itemID = Random.Range(0, 5);
        item itemTwo = all_items[itemID].GetComponent<item>();
        itemID = Random.Range(0, 5);
        item itemThree = all_items[itemID].GetComponent<item>();
        p1Inventory.Add(itemOne);
        p1Inventory.Add(itemTwo);
        p1Inventory.Add(itemThree);
        p2Inventory.Add(itemOne);
        p2Inventory.Add(itemTwo);
        p2Inventory.Add(itemThree);
    }

    public void UseItem(int location, int player, int target)
    {
        List<item> inv = GetCurrentPlayerInv(player); //number is the inventory to grab.

        // The item takes effect before removal. RemoveAt then shifts every later entry down one
        // slot, so stored slot numbers above location become stale.
        inv[location].UseItem(target);

        inv.RemoveAt(location);
    }

    public void AddItem(int playerId, int itemId)
    {
        List<item> inv = GetCurrentPlayerInv(playerId);
        // Adds the catalogue component itself. Two entries with the same itemId are the same
        // object.
        inv.Add(all_items[itemId].GetComponent<item>());
    }
}
