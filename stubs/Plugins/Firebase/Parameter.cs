// Stand-in for Firebase.Analytics.Parameter: one name/value pair of a logged event.

namespace Firebase.Analytics
{
	public class Parameter
	{
		public Parameter(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public Parameter(string name, long value)
		{
			Name = name;
			Value = value;
		}

		public Parameter(string name, double value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; private set; }

		public object Value { get; private set; }
	}
}
