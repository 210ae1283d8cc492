// Stand-in for the TextSize script library: wraps a TextMesh's text at word breaks so that each line fits a width,
// measuring each character as a fixed share of the TextMesh's character size and font size (nothing is drawn).
using UnityEngine;

public class TextSize
{
	readonly TextMesh tmText;

	public TextSize(TextMesh tm) { tmText = tm; }

	float CharWidth
	{
		get { return tmText.characterSize * (tmText.fontSize > 0 ? tmText.fontSize : 13) * 0.06f * tmText.transform.lossyScale.x; }
	}

	public float width
	{
		get
		{
			float widest = 0f;
			foreach (string line in tmText.text.Split('\n')) widest = Mathf.Max(widest, line.Length * CharWidth);
			return widest;
		}
	}

	public void FitToWidth(float wantedWidth)
	{
		float cw = CharWidth;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (string paragraph in tmText.text.Split('\n'))
		{
			if (sb.Length > 0) sb.Append('\n');
			string line = "";
			foreach (string word in paragraph.Split(' '))
			{
				string tryLine = line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && tryLine.Length * cw > wantedWidth)
				{
					sb.Append(line).Append('\n');
					line = word;
				}
				else line = tryLine;
			}
			sb.Append(line);
		}
		tmText.text = sb.ToString();
	}
}
