// Stand-in for TouchControlsKit's input (an on-screen joystick kit): TCKInput.GetAxis reads the
// values the host set, held in the project's own TouchControlsKit.Axis.
using System.Collections.Generic;

namespace TouchControlsKit
{
	public enum EAxisType { Horizontal, Vertical }

	public static class TCKInput
	{
		static readonly Dictionary<string, (Axis h, Axis v)> axes = new Dictionary<string, (Axis, Axis)>();

		static (Axis h, Axis v) Get(string controllerName)
		{
			if (!axes.TryGetValue(controllerName, out var a)) axes[controllerName] = a = (new Axis(), new Axis());
			return a;
		}

		public static float GetAxis(string controllerName, EAxisType axisType)
		{
			var a = Get(controllerName);
			Axis axis = axisType == EAxisType.Horizontal ? a.h : a.v;
			return axis.inverse ? -axis.value : axis.value;
		}

		/// <summary>Not the kit's: the host moves a joystick.</summary>
		public static void SetAxis(string controllerName, float horizontal, float vertical)
		{
			var a = Get(controllerName);
			a.h.SetValue(horizontal);
			a.v.SetValue(vertical);
		}
	}
}
