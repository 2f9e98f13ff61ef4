// Stand-in for ComponentOne C1.Win.C1SpellChecker.C1SpellChecker, written from the program's calls
// (PrintSetupDialog.Designer.cs). It records which controls are to be checked; it has no dictionary and
// marks no words.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1SpellChecker
{
	public class C1SpellChecker : Component, ISupportInitialize
	{
		readonly Dictionary<Control, bool> m_Checked = new Dictionary<Control, bool>();

		public C1SpellChecker(IContainer container)
		{
			container.Add(this);
		}

		public void SetSpellChecking(Control control, bool value)
		{
			m_Checked[control] = value;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
