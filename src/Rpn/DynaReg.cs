				namespace Rpn
				{
				    using System;

				    public class DynaReg
{
  public static string GenCode(string DeviceID, string RpnString)
  {
    // evaluates a string in Reverse Polish Notation (no parentheses)
    // once for every character of DeviceID
    // supported binary operators:
    //   ^ % / * - + | & >> << >= <= != == || &&
    // supported unary operators:
    //   ! ~
    // supported values:
    //   i
    //   position of the character in DeviceID
    //   c
    //   code of the character
    //   key
    //   result for the previous character (0 for the first)
    //   any integer

    // if DeviceID is larger than 10 bytes, only use the first and last 5 bytes
    if(DeviceID.Length > 10) { DeviceID = DeviceID.Substring(0, 5) + DeviceID.Substring(DeviceID.Length - 5, 5); }

    int[] stack = new int[100];
    int stack_count = 0;

    int k = 0;
    int c;
    string rpn;
    string token;
    int result = 0;
    int i, j, t, v;

    for(int d = 0; d < DeviceID.Length; d++)
    {
      c = (int)DeviceID[d];
      // The trailing space ends the last token. The expression is parsed again for each character.
      rpn = RpnString.Trim() + " ";
      k = rpn.IndexOf(" ");
      if(k < 0) { k = rpn.Length; }
      while(rpn.Length > 0)
      {
	token = rpn.Substring(0, k);
	rpn = rpn.Substring(k + 1);

	v = 0; // default value

	// The commas around the token allow whole-token matches only, so "-5" is read as a number and
	// not as "-".
	if(",+,-,*,/,%,^,==,!=,>=,<=,&&,||,&,|,<<,>>,".IndexOf("," + token + ",") >= 0)
        { // token is an operator
	  // i is the top of the stack (the operand pushed last) and j the one below it, so "5 3 -"
	  // gives 3 - 5 = -2. Too few operands throws IndexOutOfRangeException, and division by zero
	  // throws.
	  i = stack[--stack_count]; j = stack[--stack_count];
	  if(token.Equals("+")) { v = i + j; }
	  else if(token.Equals("-")) { v = i - j; }
	  else if(token.Equals("*")) { v = i * j; }
	  else if(token.Equals("/")) { v = i / j; }
	  else if(token.Equals("%")) { v = i % j; }
	  else if(token.Equals("^")) { v = (int)Math.Pow(i, j); }
	  else if(token.Equals("==")) { v = (i == j) ? 1 : 0; }
	  else if(token.Equals("!=")) { v = (i == j) ? 0 : 1; }
	  else if(token.Equals(">=")) { v = (i < j) ? 0 : 1; }
	  else if(token.Equals("<=")) { v = (i > j) ? 0 : 1; }
	  else if(token.Equals("&&")) { v = ((i == 0) || (j == 0)) ? 0 : 1; }
	  else if(token.Equals("||")) { v = ((i == 0) && (j == 0)) ? 0 : 1; }
	  else if(token.Equals("&")) { v = (i & j); }
	  else if(token.Equals("|")) { v = (i | j); }
	  else if(token.Equals("<<")) { v = (i << j); }
	  else if(token.Equals(">>")) { v = (i >> j); }
	  stack[stack_count++] = v;
        }
	else if(",!,~,".IndexOf("," + token + ",") >= 0)
        { // token is a unary operator
	  i = stack[--stack_count];
	  if(token.Equals("!")) { v = (i == 0) ? 1 : 0; }
	  else if(token.Equals("~")) { v = ~i; }
	  stack[stack_count++] = v;
	}
	else
        { // token is an rvalue
	  if(token.Equals("i")) { v = d; }
	  else if(token.Equals("c")) { v = c; }
	  else if(token.Equals("key")) { v = result; }
	  else { try { v = Int32.Parse(token); } catch(Exception ex) { return "0"; } }
	  stack[stack_count++] = v;
        }

	k = rpn.IndexOf(" ");
	if(k < 0) { k = rpn.Length; }
      }
      // stack_count is not reset, so any values left below the result carry into the next
      // character. More than 100 values throws.
      result = stack[--stack_count];
    }
    string retVal = result.ToString();
    // Pads to at least five characters: 42 gives "00042", -7 gives "000-7", and an empty DeviceID
    // gives "00000".
    while(retVal.Length < 5)
    {
        retVal = "0" + retVal;
    }
    return retVal;
  }
}
			}
