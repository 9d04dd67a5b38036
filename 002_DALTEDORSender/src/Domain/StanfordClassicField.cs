/*
 * Parses and rebuilds one field of a StanForD Classic file, given as the text between two tilde
 * characters. The text holds a variable number, then a type number (except for variables 991, 992
 * and 993), then a value that may start with a line break. SetUp must run before the other members
 * hold anything useful. ReplaceValue changes only the value, and ToString writes the field back
 * with its closing tilde.
 */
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

        public void SetUp(string textBetweenTwoTildeCharacters)
        {
            try
            {
                // Everything before the first space is the variable. With no space, IndexOf gives
                // -1, Substring throws, and the catch below clears all four parts.
                int variableLength = textBetweenTwoTildeCharacters.IndexOf(" ");
                this.variable = textBetweenTwoTildeCharacters.Substring(0, variableLength);
                string rest = textBetweenTwoTildeCharacters.Substring(variableLength + 1);
                // Runs after variable is set, since the no-type check reads it. E.g. "1 2 abc"
                // gives variable "1", type "2", value "abc". "991 \nxyz" gives variable "991", an
                // empty type, a line break and the value "xyz".
                if (this.variableHaveNoType())
                {
                    this.type = "";
                }
                else
                {
                    // Text such as "1 2", with no space after the type, also throws here and ends
                    // with every part empty.
                    int typeLength = rest.IndexOf(" ");
                    this.type = rest.Substring(0, typeLength);
                    rest = rest.Substring(typeLength + 1);
                }
                if (rest.Length == 0)
                {
                    this.newLineOrEmpty = "";
                    this.value = "";
                }
                else if (rest.Substring(0, 1) == "\n")
                {
                    this.newLineOrEmpty = "\n";
                    this.value = rest.Substring(1);
                }
                else
                {
                    this.newLineOrEmpty = "";
                    this.value = rest;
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
            if (this.variableHaveNoType())
                return this.variable + " " + this.newLineOrEmpty + this.Value + "~";
            return this.variable + " " + this.type + " " + this.newLineOrEmpty + this.Value + "~";
        }

        private bool variableHaveNoType()
        {
            return this.variable == "991" || this.variable == "992" || this.variable == "993";
        }

        /// <summary>
        /// For 991 to 993 the type is empty, so this yields "991 " with a single space, matching
        /// how ToString lays those fields out. Typed fields give "1 2 ", with a space after the
        /// type.
        /// </summary>
        private string nameIncludingLastSpace()
        {
            if (this.variableHaveNoType())
                return this.variable + " " + this.type;
            return this.variable + " " + this.type + " ";
        }
    }
}
