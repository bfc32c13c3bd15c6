/*
 * Observable collection of person names that starts with four fixed entries, so bound views get
 * change notifications when entries are added or removed later.
 */
using System.Collections.ObjectModel;

namespace BralaTro.WordAddIn.ViewModel
{
    public class NameList : ObservableCollection<PersonName>
    {
        public NameList()
        {
            this.Add(new PersonName("Willa", "Cather"));
            this.Add(new PersonName("Isak", "Dinesen"));
            this.Add(new PersonName("Victor", "Hugo"));
            this.Add(new PersonName("Jules", "Verne"));
        }
    }
}
