public class PatData
{
	public string lastName;
	public string firstName;
	public string gebDat;
	public string id;
	
	/// <summary>
	/// Trim() throws on a null argument, so every field must be non-null.
	/// </summary>
	public PatData ( string paramLastName, string paramFirstName, string paramGebDat, string paramID )
	{
		lastName = paramLastName.Trim();
		firstName = paramFirstName.Trim();
		gebDat = paramGebDat.Trim();
		id = paramID.Trim();
	}
	
}
