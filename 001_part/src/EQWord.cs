/*
 * Serializable record pairing a word string with a used flag.
 */
using System;

	[Serializable()]
	public class EQWord  {

		public string sWord;
		public bool bUsed;
	}
