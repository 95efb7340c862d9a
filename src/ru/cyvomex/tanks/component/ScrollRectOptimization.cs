/*
 * Turns off the MaskableGraphic components of a scrolled UI hierarchy that lie outside a vertical
 * band. Each frame, if active and the root's anchored Y has changed, it walks the children
 * recursively, adding each level's Y offset. setActive pauses or resumes this check. setRender
 * forces every graphic off, or re-evaluates them, immediately.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ru.cyvomex.tanks.component
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRectOptimization : MonoBehaviour
	{
		private bool isNotActive;
		private GameObject me;
		private float maxYToScreen;
		private float screenHeight;
		/// <summary>
		/// NaN never equals any float, so the first Update after start or after setActive always
		/// walks the hierarchy.
		/// </summary>
		private float lastPositionY = float.NaN;
		private bool isDisableRender;
		
		void Start(){
			me = gameObject;
			// The lower bound of the band is -orthographicSize × 20; for example, size 5 gives
			// -100. The upper bound passed to switchRender is 0.
			maxYToScreen = ((-1f) * Camera.main.orthographicSize * 2f * 10f);
		}
		
		void Update()
		{
			if(isNotActive){
				return;
			}
			
			RectTransform root = (RectTransform) me.transform;
			float rootPositionY = root.anchoredPosition.y;
			
			if(rootPositionY == lastPositionY){
				return;
			}
			lastPositionY = rootPositionY;
			
			switchRender(root, root.anchoredPosition.y, maxYToScreen, 0f);
		}
		
		public void setActive(bool isActive){
			isNotActive = !isActive;
			lastPositionY = float.NaN;
		}
		
		public void setRender(bool isRender){
			isDisableRender = !isRender;
			
			// Before Start runs, only the flag is stored; the next Update applies it.
			if(me == null){
				return;
			}
			RectTransform root = (RectTransform)me.transform;
			switchRender(root, root.anchoredPosition.y, maxYToScreen, 0f);
		}
		
		
		
		private void switchRender(RectTransform parent, float parentPositionY, float minY, float maxY){
			foreach(RectTransform child in parent){
				MaskableGraphic mg = child.GetComponent<MaskableGraphic>();
				float positionY = parentPositionY + child.anchoredPosition.y;

				// anchoredPosition.y is treated as the child's top edge, and the bottom is that
				// value minus the height.
				float bottomPositionY = positionY - child.sizeDelta.y;
				if(mg != null){
					// optimize
					bool isEnable = !isDisableRender && bottomPositionY <= maxY && positionY > minY;
					// When the graphic's state is already correct, the child's whole subtree is
					// skipped, not just the child.
					if(isEnable == mg.enabled){
						continue;
					}
					mg.enabled = isEnable;
				}
				switchRender(child, positionY, minY, maxY);
			}
		}
	}
}
