using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A table of named fields (columns) and rows of values, as the lesson tables are.
/// </summary>
public class UtTable
{
	public string[] _Fields;
	public List<string[]> _Rows = new List<string[]>();

	public int GetFieldIndex(string inFieldName)
	{
		if (_Fields == null)
		{
			return -1;
		}
		for (int i = 0; i < _Fields.Length; i++)
		{
			if (_Fields[i] == inFieldName)
			{
				return i;
			}
		}
		return -1;
	}

	public T GetValue<T>(int inFieldIndex, int inRow)
	{
		return (T)System.Convert.ChangeType(_Rows[inRow][inFieldIndex], typeof(T), CultureInfo.InvariantCulture);
	}
}
