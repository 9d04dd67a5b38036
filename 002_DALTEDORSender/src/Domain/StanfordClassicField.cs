using System;

namespace DALTEDOR.Sender.Domain
{
    public class StanfordClassicField
    {
        private string variable;
        private string type;
        private string newLineOrEmpty;
        private string value;

        public string Variable
        {
            get
            {
                return this.variable;
            }
        }

        public string Type
        {
            get
            {
                return this.type;
            }
        }

        public string NewLineOrEmpty
        {
            get
            {
                return this.newLineOrEmpty;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }
        }

        public string NameExcludingLastSpace
        {
            get
            {
                return this.variable + " " + this.type;
            }
        }

        public string NameIncludingLastSpace
        {
            get
            {
                return this.nameIncludingLastSpace();
            }
        }

        /// <summary>
        /// Parses text shaped as "variable type value" or "variable value". Example: "10 1 abc"
        /// gives variable "10", type "1", value "abc". A leading "\n" before the value is kept
        /// apart so ToString can restore it.
        /// </summary>
        public void SetUp(string textBetweenTwoTildeCharacters)
        {
            try
            {
                string str1 = textBetweenTwoTildeCharacters;
                // With no space in the text, IndexOf returns -1, Substring throws, and the catch
                // blanks every field.
                int length = str1.IndexOf(" ");
                this.variable = str1.Substring(0, length);
                string str2 = str1.Substring(length + 1);
                // Variables 991, 992 and 993 have no type part, so everything after the first
                // space is the value.
                if (this.variableHaveNoType())
                {
                    this.type = "";
                }
                else
                {
                    int num = str2.IndexOf(" ");
                    this.type = str2.Substring(0, num);
                    str2 = str2.Substring(num + 1);
                }
                if (str2.Length == 0)
                {
                    this.newLineOrEmpty = "";
                    this.value = "";
                }
                else if (str2.Substring(0, 1) == "\n")
                {
                    this.newLineOrEmpty = "\n";
                    this.value = str2.Substring(1);
                }
                else
                {
                    this.newLineOrEmpty = "";
                    this.value = str2.Substring(0);
                }
            }
            catch (Exception ex)
            {
                this.variable = "";
                this.type = "";
                this.newLineOrEmpty = "";
                this.value = "";
            }
        }

        public void ReplaceValue(string newValue)
        {
            this.value = newValue;
        }

        public override string ToString()
        {
            // Writes the field back with its closing "~", in the same layout SetUp parses.
            if (this.variableHaveNoType())
                return this.variable + " " + this.newLineOrEmpty + this.Value + "~";
            return this.variable + " " + this.type + " " + this.newLineOrEmpty + this.Value + "~";
        }

        private bool variableHaveNoType()
        {
            return this.variable == "991" || this.variable == "992" || this.variable == "993";
        }

        private string nameIncludingLastSpace()
        {
            // Fields without a type get no trailing space here, because their name has only one
            // space in it.
            if (this.variableHaveNoType())
                return this.variable + " " + this.type;
            return this.variable + " " + this.type + " ";
        }
    }
}
