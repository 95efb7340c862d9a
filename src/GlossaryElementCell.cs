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

	/// <summary>
	/// Height is the larger of the image with its padding and the two wrapped text blocks stacked.
	/// The text width excludes the image, padding and spacing.
	/// </summary>
	public float MeasurementHeight(float widthCell, string caption, string brief)
	{
		float num = ImageLayoutElement.minHeight + (float)HorizontalLayoutGroup.padding.vertical;
		float preferredWidth = ImageLayoutElement.preferredWidth;
		float width = widthCell - preferredWidth - (float)HorizontalLayoutGroup.padding.horizontal - HorizontalLayoutGroup.spacing;
		TextGenerator textGenerator = new TextGenerator();
		// Unlimited height lets the text wrap freely at the computed width.
		Vector2 vector = new Vector2(width, float.MaxValue);
		TextGenerationSettings generationSettings = this.Caption.GetGenerationSettings(vector);
		TextGenerationSettings generationSettings2 = this.Brief.GetGenerationSettings(vector);
		float num2 = (float)HorizontalLayoutGroup.padding.vertical + (float)DescibeLayoutGroup.padding.vertical;
		num2 += textGenerator.GetPreferredHeight(caption, generationSettings);
		num2 += DescibeLayoutGroup.spacing;
		num2 += textGenerator.GetPreferredHeight(brief, generationSettings2);
		return Mathf.Max(num2, num);
	}
}
