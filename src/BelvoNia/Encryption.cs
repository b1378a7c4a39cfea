/*
 * Declares a public class whose static and instance constructors are both empty, so creating one
 * sets up no state.
 */
using System.Data.Common;
using InTheHand.Data.Adoce;





namespace BelvoNia
{
	public class Encryption
	{
	    static Encryption()
	    {
	    }

	    public Encryption()
	    {
		
	    }
	    }

}
