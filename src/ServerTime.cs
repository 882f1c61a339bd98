/// <summary>
/// Where the game asks for the server's time.
/// </summary>
public class ServerTime
{
    static ServerTime _instance;

    public static ServerTime Instance
    {
        get
        {
            if (_instance == null) {
                _instance = new ServerTime();
            }
            return _instance;
        }
    }

    public string ServerURL { get; set; }
}
