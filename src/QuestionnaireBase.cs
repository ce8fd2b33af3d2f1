/*
 * Shows a one-time questionnaire. Setting IsActive shows the question panel only when nothing is
 * stored under StateKey, and it always hides the form. AnswerButton swaps the panel for the form.
 * NoAnswerButton and TransmissionEnd each store a state, so later IsActive calls show nothing,
 * while LaterAnswerButton only hides the panel.
 */
using UnityEngine;
using System.Text;

namespace UIQuestionnaire
{
	/// <summary>
	/// The app questionnaire: asks once, shows the sex and age form, remembers the answer.
	/// </summary>
	public class QuestionnaireBase : MonoBehaviour
	{
		// 質問パネル（はい・いいえ・あとで）
		[SerializeField] private GameObject Question;
		// 性別・年代のフォーム
		[SerializeField] private GameObject Form;
		// 性別の選択肢
		[SerializeField] private UIToggle[] Sex;
		// 年代の選択肢
		[SerializeField] private UIToggle[] Age;

		// 回答済み・拒否済みを保存するキー
		private const string StateKey = "questionnaire";

		public bool IsActive
		{
			get { return Question.activeSelf || Form.activeSelf; }
			set
			{
				// 回答済みか拒否済みならもう聞かない
				bool show = value && PlayerPrefs.GetString(StateKey, string.Empty) == string.Empty;
				Question.SetActive(show);
				Form.SetActive(false);
			}
		}

		protected void AnswerButton()
		{
			Question.SetActive(false);
			Form.SetActive(true);
		}

		protected void NoAnswerButton()
		{
			PlayerPrefs.SetString(StateKey, "no");
			Close();
		}

		protected void LaterAnswerButton()
		{
			Close();
		}

		// 選択肢を "1,0&0,1,0,..." の形にする
		protected string DataCreate()
		{
			return Choices(Sex) + "&" + Choices(Age);
		}

		protected void TransmissionEnd()
		{
			PlayerPrefs.SetString(StateKey, "answered");
			Close();
		}

		/// <summary>
		/// With two toggles where only the second is on, this gives "0,1". An empty array gives an
		/// empty string, so DataCreate can start or end with &amp;.
		/// </summary>
		private static string Choices(UIToggle[] toggles)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < toggles.Length; i++)
			{
				if (i > 0) { sb.Append(","); }
				sb.Append(toggles[i].value ? "1" : "0");
			}
			return sb.ToString();
		}

		private void Close()
		{
			Question.SetActive(false);
			Form.SetActive(false);
		}
	}
}
