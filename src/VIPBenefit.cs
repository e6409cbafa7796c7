using LitJson;

// The benefits of a VIP level, from its entry in CONFIG_VIP.
public class VIPBenefit
{
	public int level;
	public JsonData config;

	public VIPBenefit (int level)
	{
		this.level = level;
		config = ConfigManager.CONFIG_VIP [level - 1];
	}
}
