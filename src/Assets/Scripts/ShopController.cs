/*
 * Watches the shop's stock and shows the empty-shop advice and its charge object when stock runs
 * low. Every method works on the shop_objects list of ObjectsActivity, and each passes
 * changeObjectQuantity a delta rather than a target quantity.
 */
using UnityEngine;

public class ShopController : MonoBehaviour {
    public GameObject empty_shop_advice;
    public GameObject charge;

	// Use this for initialization
	void Start () 
    {
		// Before tutorial3 is done, the advice stays hidden whatever the stock.
		if(AppPlayerPrefs.getValue("tutorial3", AppPlayerPrefs.PARAM_TYPE.BOOL) == "1")
			checkItemStock();
		else
			hideAdvice();
	}

    public void showAdvice()
    {
        empty_shop_advice.SetActive(true);
        charge.SetActive(true);

		// The collision_hooks layer is added and the mask is saved in oldMask, so the layer stays
		// visible when the camera mover restores its mask; this is skipped in HIGHT mode.
		if(AppPlayerPrefs.getValue("tutorial3", AppPlayerPrefs.PARAM_TYPE.BOOL) == "1" && CameraUtilsActivity.getInstance().camera_mover.camera_mode != TouchCameraMover.CAM_MODE.HIGHT)
		{
			Camera.main.cullingMask |= (1 << LayerMask.NameToLayer("collision_hooks"));
			CameraUtilsActivity.getInstance().camera_mover.oldMask = Camera.main.cullingMask;
		}
    }

    public void hideAdvice()
    {
        empty_shop_advice.SetActive(false);
        charge.SetActive(false);
    }
    
    public void RestoreShopItems()
    {
        Debug.Log("Restore shop items");

        hideAdvice();

        // The delta fills each item up to the maximum: with shop_max_stock 10 and quantity 3, it
        // adds 7.
        for (int i = 0; i < ObjectsActivity.getInstance().shop_objects.Count; i++)
            ObjectsActivity.getInstance().changeObjectQuantity(ObjectsActivity.getInstance().shop_objects,i, Params.shop_max_stock - ObjectsActivity.getInstance().shop_objects[i].quantity,string.Empty);
    }

    public void restoreTutorialItems()
    {
        Debug.Log("Restore tutorial shop items");

        for (int i = 0; i < ObjectsActivity.getInstance().shop_objects.Count; i++)
        {
            // These four items end with one unit each, and every other item ends with none.
            if (ObjectsActivity.getInstance().shop_objects[i].name == "bread" ||
                ObjectsActivity.getInstance().shop_objects[i].name == "cheese" ||
                ObjectsActivity.getInstance().shop_objects[i].name == "onion" ||
                ObjectsActivity.getInstance().shop_objects[i].name == "tomato")
                ObjectsActivity.getInstance().changeObjectQuantity(ObjectsActivity.getInstance().shop_objects, i, -(ObjectsActivity.getInstance().shop_objects[i].quantity - 1), string.Empty);
            else
                ObjectsActivity.getInstance().changeObjectQuantity(ObjectsActivity.getInstance().shop_objects, i, -ObjectsActivity.getInstance().shop_objects[i].quantity,string.Empty);
        }
    }

    public void EmptyShopItems()
    {
        Debug.Log("Empty shop items");

        showAdvice();

        for (int i = 0; i < ObjectsActivity.getInstance().shop_objects.Count; i++)
            ObjectsActivity.getInstance().changeObjectQuantity(ObjectsActivity.getInstance().shop_objects, i, -ObjectsActivity.getInstance().shop_objects[i].quantity , string.Empty);
    }

    public bool checkItemStock()
    {
		int stock = 0;

        for (int i = 0; i < ObjectsActivity.getInstance().shop_objects.Count; i++)
        {
            // Any item at 1 or below shows the advice at once, before the totals are checked.
            if (ObjectsActivity.getInstance().shop_objects[i].quantity <= 1)
            {
                showAdvice();
                return false;
            }

			stock += ObjectsActivity.getInstance().shop_objects[i].quantity;
        }

		// Total stock is compared with capacity: 5 items with a maximum of 10 give 50, so a stock
		// of 9 gives 0.18 and shows the advice. An empty list gives 0/0, NaN compares false, and
		// the shop counts as stocked.
		if(((float)stock / (float)(ObjectsActivity.getInstance().shop_objects.Count * Params.shop_max_stock)) < 0.2f)
		{
			showAdvice();
			return false;
		}

		hideAdvice();

        return true;
    }

}
