/*
 * Simple first and last name holder for the view model. Its setters only store values and raise no
 * PropertyChanged event, so bound views are not told about edits to an existing entry.
 */
namespace BralaTro.WordAddIn.ViewModel
{
    public class PersonName
    {
        private string firstName;
        private string lastName;

        public PersonName(string first, string last)
        {
            firstName = first;
            lastName = last;
        }

        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        public string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }
    }
}
