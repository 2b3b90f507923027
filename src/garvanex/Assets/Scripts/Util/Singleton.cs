/*
 * Creates one T with its parameterless constructor on the first access to inst and reuses it after
 * that.
 */
namespace Battle
{
	public class Singleton<T> where T : new()
	{
		private static T _inst;

		public static T inst {
			get {
				if (Singleton<T>._inst == null) {
					Singleton<T>._inst = new T();
				}
				return Singleton<T>._inst;
			}
		}
	}
}
