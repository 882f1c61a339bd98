/// <summary>
/// A treasure chest won in battle, kept by TreasureManager.
/// </summary>
public class TreasureChest {
    public TreasureChest() {
    }
}
