/*
 * Table cell for one glossary element: a picture beside a caption and a brief text, with a
 * separator line that can be shown. MeasurementHeight predicts the row height from the cell's
 * layout settings without laying the cell out.
 */
using Prinovio;
using UnityEngine;
using UnityEngine.UI;

public class GlossaryElementCell : TableViewCell
{
	public Text Caption;

	public Text Brief;

	public Image Image;

	public GameObject Separator;

	public HorizontalLayoutGroup HorizontalLayoutGroup;

	public VerticalLayoutGroup DescibeLayoutGroup;

	public LayoutElement ImageLayoutElement;

	public float MeasurementHeight(float widthCell, string caption, string brief)
	{
		// The image column's height includes the row's vertical padding.
		float imageHeight = ImageLayoutElement.minHeight + HorizontalLayoutGroup.padding.vertical;
		float preferredWidth = ImageLayoutElement.preferredWidth;
		// Text gets what is left of the row after the image width, horizontal padding and the gap
		// between image and text.
		float width = widthCell - preferredWidth - HorizontalLayoutGroup.padding.horizontal - HorizontalLayoutGroup.spacing;
		TextGenerator textGenerator = new TextGenerator();
		// Height is unbounded, so the text wraps at the given width and reports its full preferred
		// height.
		Vector2 textExtents = new Vector2(width, float.MaxValue);
		TextGenerationSettings captionSettings = this.Caption.GetGenerationSettings(textExtents);
		TextGenerationSettings briefSettings = this.Brief.GetGenerationSettings(textExtents);
		float textHeight = HorizontalLayoutGroup.padding.vertical + DescibeLayoutGroup.padding.vertical;
		textHeight += textGenerator.GetPreferredHeight(caption, captionSettings);
		textHeight += DescibeLayoutGroup.spacing;
		textHeight += textGenerator.GetPreferredHeight(brief, briefSettings);
		// The row is as tall as the taller column: text 80 and image 100 gives 100.
		return Mathf.Max(textHeight, imageHeight);
	}
}
