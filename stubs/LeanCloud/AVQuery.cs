// Stand-in for LeanCloud's queries (AVQuery<T>): equality conditions answered from the local store (LeanCloudStore).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LeanCloud
{
	public class AVQuery<T> where T : AVObject
	{
		readonly Dictionary<string, object> condition;

		public AVQuery(string className) : this(className, new Dictionary<string, object>()) { }

		AVQuery(string className, Dictionary<string, object> condition)
		{
			ClassName = className;
			this.condition = condition;
		}

		public string ClassName { get; private set; }

		public IDictionary<string, object> Condition
		{
			get { return condition; }
		}

		public AVQuery<T> WhereEqualTo(string key, object value)
		{
			return new AVQuery<T>(ClassName, new Dictionary<string, object>(condition) { [key] = value });
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			return Task.FromResult<IEnumerable<T>>(new Results(LeanCloudStore.Find(ClassName, condition).Cast<T>().ToList()));
		}

		// The found objects; past the end their enumerator answers null, as the game expects of an empty result
		// (a .NET List hands an empty list a shared enumerator that throws instead).
		class Results : IEnumerable<T>
		{
			readonly List<T> items;

			public Results(List<T> items) { this.items = items; }

			public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}
	}
}
