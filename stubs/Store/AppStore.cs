// Stand-in for the app store that the shop buttons ask for a product. It always answers unpaid, so no
// purchase handler runs.
using UnityEngine;

public static class AppStore
{
    /// <summary>
    /// Asks for the product and tells whether it was paid for.
    /// </summary>
    public static bool Buy(string productId)
    {
        Debug.Log("Store: " + productId + " was not paid for");
        return false;
    }
}
