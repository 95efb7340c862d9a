/*
 * Switches the MaskableGraphic components of every descendant on or off together, and walks the
 * hierarchy only when IsOnRender actually changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ru.cyvomex.tanks.component
{
	[RequireComponent(typeof(RectTransform))]
	public class SwitchOnOffRender : MonoBehaviour
	{
		private bool _isOnRender = true;
		public bool IsOnRender
		{
			get 
			{
				return _isOnRender;
			}
			set
			{
				// Setting the same value again costs nothing: no walk happens.
				if (_isOnRender != value)
				{
					_isOnRender = value;
					setVisible((RectTransform) transform);
				}
			}
		}

		public void onRender()
		{
			IsOnRender=true;
		}

		public void offRender()
		{
			IsOnRender=false;
		}

		private void setVisible(RectTransform parent)
		{
			foreach(RectTransform child in parent) {
				MaskableGraphic mg = child.GetComponent<MaskableGraphic>();
				if(mg != null){
					// optimize
					if(_isOnRender != mg.enabled){
						mg.enabled = _isOnRender;
					}
				}
				// Recurses into each child, whether or not that child has a graphic.
				setVisible(child);
			}
		}
	}
}
