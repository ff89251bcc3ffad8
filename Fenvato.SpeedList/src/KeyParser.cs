/*
 * Splits a script into top-level tokens: text runs, "<...>" commands that may nest, and "[...]"
 * bypass blocks. Parse removes line breaks and calls GetNextToken repeatedly. GetNextToken picks a
 * scanner from the character at a shared position, which each scanner advances past what it read.
 * Each token is then handed with its type to ParseAction. Command tokens, and bypass tokens
 * holding "<?prompt", are scanned again on their inner text with the same GetNextToken. LoadTokens
 * separately fills a table of token names from an XML file.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Collections;
using Fenvato.GDTools;
using GDFUNCTION = Fenvato.GDTools.GDCONSTANTS.GDFUNCTION.Lh.Sabre;
using System.Windows.Forms;

namespace Fenvato.SpeedList
{
    /// <summary>
    /// Class of a scanned token; Unknown marks a position where no token was read.
    /// </summary>
    public enum TokenType
    {
        Unknown,
        Text,
        Command,
        Bypass
    }

    class KeyParser
    {
        /// <summary>
        /// Maps each token name read by LoadTokens to an empty string.
        /// </summary>
        private Hashtable parserTokens = new Hashtable();
        List<SmartKey> actions = new List<SmartKey>();
        /// <summary>
        /// Fills the table from the file. Every reload clears it, and each token name from the file
        /// is added once with an empty value.
        /// </summary>
        public void LoadTokens()
        {
            if (parserTokens != null)
            {
                // The path is built from the process's current working directory, not the
                // executable's folder, so it follows any change of working directory.
                string path = System.IO.Directory.GetCurrentDirectory() + "\\xml\\Tokens.xml";
                XmlDocument document = new XmlDocument();
                try
                {
                    document.Load(path);
                }
                catch (Exception ex)
                {
                    // A load failure is rethrown as a plain Exception carrying only the message,
                    // so callers cannot catch it by its original type.
                    throw new Exception(ex.Message);
                }

                // Clearing only after a successful load means a failed reload leaves the previous
                // names in place.
                parserTokens.Clear();
                string varName;
                foreach (XmlNode node in document.SelectNodes("/Tokens/Token"))
                {
                    // A Token without a Name child yields "", so all such tokens share the one
                    // empty key.
                    varName = GetChildNodeText(node, "Name");
                    if (!parserTokens.ContainsKey(varName))
                    {
                        parserTokens.Add(varName, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the inner text of the first matching child, or "" when the node or that child is
        /// missing.
        /// </summary>
        private string GetChildNodeText(XmlNode node, string childNodeName)
        {
            string strValue = "";
            if (node != null)
            {
                XmlNode currentNode = node.SelectSingleNode(childNodeName);
                if (currentNode != null)
                {
                    strValue = currentNode.InnerText;
                }
            }
            return strValue;
        }

        /// <summary>
        /// Returns the top-level token strings in script order; for example "Hi
        /// &lt;a&lt;b&gt;c&gt;[x]" gives "Hi ", "&lt;a&lt;b&gt;c&gt;" and "[x]". linkToOtherKeys
        /// comes back as a new, empty list.
        /// </summary>
        public List<string> Parse(string testString, out List<string> linkToOtherKeys)
        {
            List<string> parsedStrings = new List<string>();
            List<TokenType> foundTokenTypes = new List<TokenType>();
            linkToOtherKeys = new List<string>();

            bool stopAll = false;
            int currentPosition = 0;
            TokenType tokenType = TokenType.Unknown;
            // Only "\r\n" and "\n" are removed. A lone '\r' is skipped when it would start a token
            // but kept inside a text run.
            testString = testString.Replace("\r\n", "");
            testString = testString.Replace("\n", "");

            while (!stopAll)
            {
                string tokenValue = GetNextToken(testString, ref currentPosition, out tokenType);

                // A character that belongs to no token class only moves the position forward and
                // returns empty, so it is skipped; tokenizing stops at the end of the script. For
                // example "ab~cd" yields "ab" and "cd".
                if (tokenType == TokenType.Unknown || string.IsNullOrEmpty(tokenValue))
                {
                    stopAll = currentPosition >= testString.Length;
                }
                else
                {
                    foundTokenTypes.Add(tokenType);
                    parsedStrings.Add(tokenValue);
                }
            }

            // this is a mod to re-base the comment gathering
            // and arguement stringing into working the same
            // as the Speedlist.config scripting language.
            if (parsedStrings.Count > 0)
            {
                int tokenIndex = 0;
                SmartKey smartAction = new SmartKey();
                foreach (string someString in parsedStrings)
                {
                    // foundTokenTypes runs parallel to parsedStrings, so tokenIndex pairs each
                    // string with the type found for it.
                    TokenType currentTokenType = foundTokenTypes[tokenIndex++];
                    Action nextAction = ParseAction(someString, currentTokenType);
                    if (!nextAction.IsEmpty)
                    {
                        smartAction.AddAction(nextAction);
                    }
                }
            }

            return parsedStrings;
        }

        /// <summary>
        /// Sends the token to the handler for its type; Unknown reaches no handler and the newly
        /// constructed Action is returned as is.
        /// </summary>
        private Action ParseAction(string testString, TokenType tokenType)
        {
            Action action = new Action();
            switch (tokenType)
            {
                case TokenType.Bypass:
                    ParseBypassToken(testString, ref action);
                    break;

                case TokenType.Command:
                    ParseCommandToken(testString, ref action);
                    break;

                case TokenType.Text:
                    ParseTextToken(testString, ref action);
                    break;

            }

            return action;
        }

        /// <summary>
        /// Only bypass blocks containing "&lt;?prompt" are scanned further. The inner text is the
        /// token without its first and last characters, so "[&lt;?prompt x&gt;]" is scanned as
        /// "&lt;?prompt x&gt;". The stop test compares the position against that inner length.
        /// </summary>
        private void ParseBypassToken(string testString, ref Action action)
        {
            if (testString.Contains("<?prompt") || testString.Contains("<?prompt")
                || testString.Contains("<?prompt") )
            {
                bool stopAll = false;
                int currentPosition = 0;
                TokenType tokenType = TokenType.Unknown;
                List<TokenType> foundTokenTypes = new List<TokenType>();
                List<string> parsedStrings = new List<string>();
                // The "[" and "]" entries, typed Bypass, frame the inner tokens at the start and
                // end of the lists.
                foundTokenTypes.Add(TokenType.Bypass);

                parsedStrings.Add("[");
                while (!stopAll)
                {
                    // Length - 2 needs at least two characters, which a token containing
                    // "<?prompt" always has.
                    string tokenValue = GetNextToken(testString.Substring(1,testString.Length - 2), ref currentPosition, out tokenType);
                    if (tokenType == TokenType.Unknown || string.IsNullOrEmpty(tokenValue))
                    {
                        stopAll = currentPosition >= testString.Length - 2;
                    }
                    else
                    {
                        foundTokenTypes.Add(tokenType);
                        parsedStrings.Add(tokenValue);
                    }
                }
                foundTokenTypes.Add(TokenType.Bypass);
                parsedStrings.Add("]");
            }
        }

        /// <summary>
        /// Scans a command's inner text the same way, so nested commands become separate tokens.
        /// "&lt;a&lt;b&gt;c&gt;" is scanned as "a&lt;b&gt;c" and gives "a", "&lt;b&gt;" and "c",
        /// framed by "&lt;" and "&gt;" entries typed Command.
        /// </summary>
        private void ParseCommandToken(string testString, ref Action action)
        {
            bool stopAll = false;
            int currentPosition = 0;
            TokenType tokenType = TokenType.Unknown;
            List<TokenType> foundTokenTypes = new List<TokenType>();
            List<string> parsedStrings = new List<string>();
            foundTokenTypes.Add(TokenType.Command);

            parsedStrings.Add("<");
            while (!stopAll)
            {
                // Same trimming as for bypass tokens, except that an unclosed "<" at the end of
                // the script leaves an empty inner string.
                string tokenValue = GetNextToken(testString.Substring(1, Math.Max(testString.Length - 2, 0)), ref currentPosition, out tokenType);
                if (tokenType == TokenType.Unknown || string.IsNullOrEmpty(tokenValue))
                {
                    // For a one-character token "<", Length - 2 is -1, so the first empty result
                    // stops the loop at once.
                    stopAll = currentPosition >= testString.Length - 2;
                }
                else
                {
                    foundTokenTypes.Add(tokenType);
                    parsedStrings.Add(tokenValue);
                }
            }
            foundTokenTypes.Add(TokenType.Command);
            parsedStrings.Add(">");
        }

        private void ParseTextToken(string testString, ref Action action)
        {
            // no parsing required
        }

        /// <summary>
        /// Picks the scanner from the character at currentPosition: letters, digits and the listed
        /// symbols start text, '&lt;' a command and '[' a bypass. Only that first character is
        /// checked, so "a.b" is one text token while ".b" loses the '.' and gives "b". A null or
        /// empty string, or a position at or past the end, returns empty with Unknown and leaves
        /// the position unchanged.
        /// </summary>
        private string GetNextToken(string testString, ref int currentPosition, out TokenType tokenType)
        {
            tokenType = TokenType.Unknown;
            string result = string.Empty;
            if (!string.IsNullOrEmpty(testString) && currentPosition < testString.Length)
            {
                if (char.IsLetterOrDigit(testString[currentPosition])
                    || testString[currentPosition] == '_'
                    || testString[currentPosition] == ' '
                    || testString[currentPosition] == '/'
                    || testString[currentPosition] == '-'
                    || testString[currentPosition] == '|'
                    || testString[currentPosition] == '+'
                    || testString[currentPosition] == '\\'
                    || testString[currentPosition] == '#'
                    || testString[currentPosition] == '*'
                    || testString[currentPosition] == '$'
                    || testString[currentPosition] == '@')
                {
                    result = GetTextToken(testString, ref currentPosition);

                    if (!string.IsNullOrEmpty(result))
                    {
                        tokenType = TokenType.Text;
                    }
                }
                else if (testString[currentPosition] == '<')
                {
                    result = GetCommandToken(testString, ref currentPosition);

                    if (!string.IsNullOrEmpty(result))
                    {
                        tokenType = TokenType.Command;
                    }
                }
                else if (testString[currentPosition] == '[')
                {
                    
                    result = GetBypassToken(testString, ref currentPosition);

                    if (!string.IsNullOrEmpty(result))
                    {
                        tokenType = TokenType.Bypass;
                    }

                }
                else
                {
                    // Advancing here prevents an endless loop on an unrecognised character, which
                    // the caller skips because the result is empty.
                    currentPosition++;
                }

            }

            return result;
        }

        /// <summary>
        /// Collects characters from currentPosition until a '&lt;', a '[' or the end. The position
        /// is left on the stopping character, so the next call starts the following command or
        /// bypass there. Any other character, including ']' and '&gt;', stays in the text.
        /// </summary>
        private string GetTextToken(string testString, ref int currentPosition)
        {
            string result = string.Empty;
            bool endTextToken = false;
            bool delimeterFound = false;
            string tokenValue = string.Empty;

            while (!endTextToken)
            {
                if (currentPosition < testString.Length)
                {
                    if (testString[currentPosition] == '<')
                    {
                        if (delimeterFound)
                        {
                            tokenValue += '\\' + testString[currentPosition++];
                            delimeterFound = false;
                        }
                        else
                        {
                            endTextToken = true;
                        }
                    }

                    else if (testString[currentPosition] == '[')
                    {
                        endTextToken = true;
                    }
                    else
                    {
                        tokenValue += testString[currentPosition++];
                    }
                }
                else
                {
                    endTextToken = true;
                }
            }

            result = tokenValue;
            return result;
        }

        /// <summary>
        /// Reads from the '&lt;' at currentPosition, counting each '&lt;' up and each '&gt;' down,
        /// and stops after the '&gt;' that brings the count back to zero. Nested commands therefore
        /// stay in one token: "&lt;a&lt;b&gt;c&gt;d" gives "&lt;a&lt;b&gt;c&gt;" and leaves the
        /// position on 'd'. Without a matching '&gt;' it reads to the end and returns the rest of
        /// the string.
        /// </summary>
        public static string GetCommandToken(string testString, ref int currentPosition)
        {
            string result = string.Empty;
            bool endCommand = false;
            bool delimeterFound = false;
            int commandCount = 0;
            string tokenValue = string.Empty;

            while (!endCommand)
            {
                if (currentPosition < testString.Length)
                {
                    if (testString[currentPosition] == '<')
                    {
                        // The first '<' opens the token; each later one belongs to a nested
                        // command and is kept as text.
                        commandCount++;
                        if (!delimeterFound)
                        {
                            tokenValue += testString[currentPosition];
                            delimeterFound = true;
                        }
                        else if (commandCount == 0)
                        {
                            endCommand = true;
                        }
                        else
                        {
                            tokenValue += testString[currentPosition];
                        }
                    }
                    else
                    {
                        tokenValue += testString[currentPosition];
                        if (testString[currentPosition] == '>')
                        {
                            commandCount--;
                            if (commandCount == 0)
                            {
                                endCommand = true;
                            }
                        }
                    }
                    // The position moves past every character read, including the closing '>'.
                    currentPosition++;
                }
                else
                {
                    endCommand = true;
                }
            }

            result = tokenValue;
            return result;
        }

        /// <summary>
        /// Reads from the '[' at currentPosition up to and including the next ']', without nesting.
        /// A second '[' before any ']' ends the token in front of it, unread, so "[a[b]" gives "[a"
        /// and then "[b]" on the next call. An unclosed '[' reads to the end.
        /// </summary>
        private string GetBypassToken(string testString, ref int currentPosition)
        {
            string result = string.Empty;
            bool endBypass = false;
            bool delimeterFound = false;
            string tokenValue = string.Empty;

            while (!endBypass)
            {
                if (currentPosition < testString.Length)
                {
                    if (testString[currentPosition] == '[')
                    {
                        if (!delimeterFound)
                        {
                            tokenValue += testString[currentPosition++];
                            delimeterFound = true;
                        }
                        else
                        {
                            endBypass = true;
                        }
                    }
                    else
                    {
                        tokenValue += testString[currentPosition++];
                        // An empty "[]" closes at once; otherwise the look-ahead closes the
                        // bypass at the next ']'.
                        endBypass = tokenValue == "[]";
                        if (!endBypass && currentPosition < testString.Length && testString[currentPosition] == ']')
                        {
                            tokenValue += testString[currentPosition++];
                            endBypass = true;
                        }
                    }
                }
                else
                {
                    endBypass = true;
                }
            }

            result = tokenValue;
            return result;
        }
    }
}
