// Stand-in for UniSWF's display classes (namespace pumpkin.display), a Flash renderer: a stage that
// draws nothing, held by the overlay camera's component.
namespace pumpkin.display
{
	public class Stage
	{
	}

	public class MovieClipOverlayCameraBehaviour : UnityEngine.MonoBehaviour
	{
		public static MovieClipOverlayCameraBehaviour instance;
		public Stage stage { get; } = new Stage();

		public void Awake() => instance = this;

		public void OnDestroy()
		{
			if (instance == this)
				instance = null;
		}
	}
}
