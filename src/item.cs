using UnityEngine;

//Parent class!
public class item : MonoBehaviour
{
    private int id; //Item id (not runner id)
    [SerializeField] private string itemName;
    [SerializeField] private string itemDesc;
    [SerializeField] private int itemCost;
    [SerializeField] private int itemStock;

    public virtual void UseItem(int target)
    {
        
    }
    // Awake is called when the item loads, as each subclass has its own Start
    void Awake()
    {
        // Kept across scene loads, so inventory lists that hold this item stay valid.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Set by Item_Manager to this item's index in all_items.
    /// </summary>
    public void SetId(int i) //Set the item's id number
    {
        id = i;
    }

    public int GetId() //Get the item's id number
    {
        return id;
    }

    public string GetName() //Get the item's name for UI
    {
        return itemName;
    }

    public string GetDesc() //Get the item's desc for UI
    {
        return itemDesc;
    }

    public int GetCost()
    {
        return itemCost;
    }

    public int GetStock()
    {
        return itemStock;
    }

    public void LoseStock()
    {
        itemStock--;
    }
}
