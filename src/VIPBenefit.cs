using LitJson;

// The benefits of a VIP level, from its entry in CONFIG_VIP.
public class VIPBenefit
{
	public JsonData config;

	public VIPBenefit (int level)
	{
		config = ConfigManager.CONFIG_VIP [level - 1];
	}
}
