/*
 * Writes one column of LevelState's high-score list into a TextMesh, one line per entry, and
 * rebuilds the text every frame once the list exists. Outside the Started state, it also fades the
 * text out as OutTransition grows.
 */
using UnityEngine;
using System.Text;

public class HighscoreRenderer : MonoBehaviour {
	public Column ColumnToRender;

	private TextMesh mesh;
	private Material textMat;

	private void Start () {
		mesh = GetComponent<TextMesh>();
		textMat = mesh.renderer.material;
	}

	private void Update () {
		if (LevelState.Instance.Highscores == null) {
			return;
		}

		mesh.text = GetString();

		if (LevelState.Instance.State != GameState.Started) {
			// The alpha falls twice as fast as OutTransition: 0 gives 1, 0.25 gives 0.5, and 0.5
			// or more gives 0.
			float alpha = Mathf.Clamp01(1 - (LevelState.Instance.OutTransition * 2));
			textMat.color = new Color(1, 1, 1, alpha);
		}
	}

	private string GetString () {
		var sb = new StringBuilder();
		for (int i = 0; i < LevelState.Instance.Highscores.Count; i++) {
			sb.AppendLine(GetString (i));
		}
		return sb.ToString();
	}

	private string GetString (int i) {
		switch (ColumnToRender) {
			case Column.Place:
				// Only the first three places get special suffixes; every other place gets "TH",
				// so place 22 shows as "22TH".
				switch (i) {
					case 0:
						return "1ST";
					case 1:
						return "2ND";
					case 2:
						return "3RD";
					default:
						return (i + 1) + "TH";
				}
			case Column.Score:
				return LevelState.Instance.Highscores[i].Height.ToString();
			case Column.Player:
				return LevelState.Instance.Highscores[i].Name;
			default:
				return string.Empty;
		}
	}
}
