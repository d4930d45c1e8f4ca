namespace MyPocketCalc
{
	/// <summary>
	/// Priorités des opérations qui se dessinent comme un opérande (sur l'échelle de priorite,
	/// où un Nbr ou des Parentheses valent 15).
	/// </summary>
	public enum ordrePriorite
	{
		variable = 15,
		valeurAbsolue = 15
	}
}
