using System.Collections;

/// <summary>
/// Array list that ignores items it already contains.
/// </summary>
public class UniqueItemArrayList : ArrayList
{
	public UniqueItemArrayList()
	{
	}

	public override int Add(object value)
	{
		// Items already present by Contains are not stored, and -1 is returned instead of an
		// index.
		if(!Contains(value))
			return base.Add(value);
		else
			return -1;
	}
}
