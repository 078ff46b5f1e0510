using Rendania.Controller;
using Rendania.Services;
using UnityEngine;

namespace Rendania.Model {
	/// <summary>
	/// ScriptableObject base giving models the main controller singleton and its services.
	/// </summary>
	public class SO : ScriptableObject {
		protected IController Controller => MainController.Instance;
		protected IServices Services => Controller.Services;
	}
}
