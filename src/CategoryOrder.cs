using System;

/// <summary>
/// Where a store category's tab is shown; positions start at 1.
/// </summary>
[Serializable]
public class CategoryOrder
{
	public int		position;
}
