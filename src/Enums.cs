/// <summary>
/// Enum names double as keys: CurrencyType and UserStatType name save fields, and the heroes' class
/// strings must match a HeroClass name.
/// </summary>
public enum GameEvent
{
	ftx2
}

public enum AccountExpType
{
	battleWon
}

public enum HeroClass
{
	WARRIOR,
	MAGE
}

public enum ItemSource
{
	Comeback,
	VIPLevelUp,
	UseExpFrag
}

public enum CurrencyType
{
	gold,
	diamond
}

public enum LeaderboardType
{
	acclevel
}

public enum RemoteConfigKey
{
	ads_seq
}

public enum UserStatType
{
	userExp,
	vipLevel
}

public enum GameType
{
	Training
}
