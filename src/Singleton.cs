/// <summary>
/// One shared instance of T, made on first use.
/// </summary>
public class Singleton<T> where T : class, new() {
	static T s_instance = null;

	public static T Instance {
		get {
			if (s_instance == null) {
				s_instance = new T ();
			}
			return s_instance;
		}
	}
}
