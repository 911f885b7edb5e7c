// Stand-in for the project's string hider: decode hands back its argument unchanged. Nothing is
// decoded anywhere, so every hidden literal stays as the code wrote it.
public class EncryptManager
{
	static EncryptManager instance;

	public static EncryptManager getInstance()
	{
		if (instance == null)
			instance = new EncryptManager();
		return instance;
	}

	public string decode(string text) { return text; }
}
