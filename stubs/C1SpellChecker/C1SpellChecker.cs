// Stand-in for ComponentOne C1.Win.C1SpellChecker.C1SpellChecker, written from the program's calls
// (PrintSetupDialog.Designer.cs). It has no dictionary and marks no words.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1SpellChecker
{
	public class C1SpellChecker : Component, ISupportInitialize
	{
		public C1SpellChecker(IContainer container)
		{
			container.Add(this);
		}

		public void SetSpellChecking(Control control, bool value)
		{
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
