/*
 * Re-indents a JSON-like string in one left-to-right pass. It copies every input character and
 * adds newlines and four-space indents around brackets and after commas, plus a space after each
 * colon. A quote-state flag turns this layout off inside single- or double-quoted text. Inside
 * quotes, a backslash copies the next character unchanged, so an escaped quote does not end the
 * string. The static Beautify creates a new instance for each call, because the buffer, position
 * and depth fields only hold valid state for a single run.
 */
using System;
using System.Linq;
using System.Text;

namespace Mars.Common.Profiles
{
  internal class JSONBeautifier
  {
    private enum ParserState
    {
      Normal = 0,
      SQuote = 1,
      DQuote = 2
    }

    private readonly StringBuilder res = new StringBuilder();
    private string json;
    private readonly int indentLen = 4;
    private string newLine = System.Environment.NewLine;
    /// <summary>
    /// Starts as Normal, the enum's zero value. Only the quote character that opened a string can
    /// close it, so a single quote inside double-quoted text is copied without changing state.
    /// </summary>
    private ParserState parserState;
    private int pos = 0;
    private int depth = 0;
    private char symb;

    protected JSONBeautifier(string j)
    {
      json = j;
    }

    protected string Beautify_()
    {
      while (pos < json.Length)
      {
        symb = json[pos];

        switch (symb)
        {
          case '\'':
            if (parserState == ParserState.Normal)
              parserState = ParserState.SQuote;
            else if (parserState == ParserState.SQuote)
              parserState = ParserState.Normal;
            res.Append(symb);
            pos++;
            break;
          case '\"':
            if (parserState == ParserState.Normal)
              parserState = ParserState.DQuote;
            else if (parserState == ParserState.DQuote)
              parserState = ParserState.Normal;
            res.Append(symb);
            pos++;
            break;
          case '\\':
            if (parserState == ParserState.SQuote || parserState == ParserState.DQuote)
            {
              res.Append(symb);
              pos++;
              // Advances past the backslash so the escaped character, for example a double quote
              // inside a string, is appended as-is without toggling the quote state.
              symb = json[pos];
            }
            res.Append(symb);
            pos++;
            break;
          case '{':
            OpenBracket();
            break;
          case '}':
            CloseBracket();
            break;
          case '[':
            OpenBracket();
            break;
          case ']':
            CloseBracket();
            break;
          case ',':
            if (parserState == ParserState.Normal)
            {
              res.Append(symb);
              res.Append(newLine);
              appendIndent();
              pos++;
            }
            else
            {
              res.Append(symb);
              pos++;
            }
            break;
          case ':':
            if (parserState == ParserState.Normal)
            {
              res.Append(symb);
              res.Append(' ');
              pos++;
            }
            else
            {
              res.Append(symb);
              pos++;
            }
            break;
          default:
            res.Append(symb);
            pos++;
            break;
        }
      }

      return res.ToString();
    }

    protected void OpenBracket()
    {
      if (parserState == ParserState.Normal)
      {
        // There is no leading newline when the bracket is the very first character, so the output
        // does not begin with a blank line.
        if (pos > 0)
          res.Append(newLine);
        appendIndent();
        res.Append(symb);
        res.Append(newLine);
        depth++;
        appendIndent();
      }
      else
        res.Append(symb);
      pos++;
    }

    protected void CloseBracket()
    {
      if (parserState == ParserState.Normal)
      {
        // A comma directly after the bracket is emitted here together with it. The extra pos
        // increment plus the one at the end step past that comma, so the main loop does not handle
        // it again.
        if (pos + 1 < json.Length && json[pos + 1] == ',')
        {
          res.Append(newLine);
          depth--;
          appendIndent();
          res.Append(symb);
          res.Append(',');
          res.Append(newLine);
          appendIndent();
          pos++;
        }
        else
        {
          res.Append(newLine);
          depth--;
          appendIndent();
          res.Append(symb);
          // The newline is left out before another closing bracket, because that bracket's own
          // handling starts with one. For example, "}}" gives one line break between the two
          // brackets, not two.
          if (!(pos + 1 < json.Length && (json[pos + 1] == '}' || json[pos + 1] == ']')))
            res.Append(newLine);
        }
      }
      else
        res.Append(symb);
      pos++;
    }

    protected void appendIndent()
    {
      for (var j = 0; j < depth; j++)
        for (var i = 0; i < indentLen; i++)
          res.Append(' ');
    }

    public static string Beautify(string json)
    {
      var jb = new JSONBeautifier(json);
      return jb.Beautify_();
    }
  }
}
