/// <summary>
/// The player's choices for the whole run: one Instance that outlives scene loads.
/// </summary>
public class GameManager
{
    private static GameManager instance;
    // Which car the player drives: 1 is Car1, the only car the levels hold.
    public int Vehicle = 1;
    // 1 is full volume, 2 is half, 3 is off.
    public int sounds = 1;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
                instance = new GameManager();
            return instance;
        }
    }
}
