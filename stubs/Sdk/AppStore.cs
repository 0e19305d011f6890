// Stand-in for the app store that PurchaseDelegate asks: nothing is ever paid.
public static class AppStore
{
    public static bool Purchase(string productId) => false;

    public static bool Restore() => false;
}
