/*
 * Collects words of three to twelve letters that can be spelled from the letters of a given word,
 * with no letter used more often than it appears there. Awake splits comma-separated text assets
 * into a full list and one list per initial letter. GetPossibleWords then resets the shared state,
 * counts the input's letters into wl and runs GetWords. GetWords builds candidates letter by
 * letter in nested loops: CanUseLetter reserves each letter and UnUseLetter returns it after each
 * try. It only goes deeper while some word in the current initial-letter list still starts with
 * the candidate, and each match is stored once in sPossibleWords.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One entry per distinct letter of the current word: iCount is how many of that letter are still
/// free during the search, and iTotalCount is how many the word holds.
/// </summary>
[System.Serializable]
public class WordLetter{
	public string	sLetter;
	public int		iCount;
	public int		iTotalCount;
}

public class MyDictionary : MonoBehaviour {
	public static MyDictionary MD;

	public TextAsset taDictionary;

	public TextAsset taAWords;
	public TextAsset taBWords;
	public TextAsset taCWords;
	public TextAsset taDWords;
	public TextAsset taEWords;
	public TextAsset taFWords;
	public TextAsset taGWords;
	public TextAsset taHWords;
	public TextAsset taIWords;
	public TextAsset taJWords;
	public TextAsset taKWords;
	public TextAsset taLWords;
	public TextAsset taMWords;
	public TextAsset taNWords;
	public TextAsset taOWords;
	public TextAsset taPWords;
	public TextAsset taQWords;
	public TextAsset taRWords;
	public TextAsset taSWords;
	public TextAsset taTWords;
	public TextAsset taUWords;
	public TextAsset taVWords;
	public TextAsset taWWords;
	public TextAsset taXWords;
	public TextAsset taYWords;
	public TextAsset taZWords;

	/// <summary>
	/// SetWordLetters fills this from index 0, one entry per distinct letter, so it needs at least
	/// that many non-null entries; unused entries keep an empty sLetter.
	/// </summary>
	public WordLetter[]			wl;
	/// <summary>
	/// Result slots: filled slots sit at the front and an empty string marks a free slot, so a word
	/// found once every slot is full is not stored.
	/// </summary>
	public string[] 			sPossibleWords;

	public IList<string>	lDictionary;
	public IList<string>	AWords = new List<string>();
	public IList<string>	BWords = new List<string>();
	public IList<string>	CWords = new List<string>();
	public IList<string>	DWords = new List<string>();
	public IList<string>	EWords = new List<string>();
	public IList<string>	FWords = new List<string>();
	public IList<string>	GWords = new List<string>();
	public IList<string>	HWords = new List<string>();
	public IList<string>	IWords = new List<string>();
	public IList<string>	JWords = new List<string>();
	public IList<string>	KWords = new List<string>();
	public IList<string>	LWords = new List<string>();
	public IList<string>	MWords = new List<string>();
	public IList<string>	NWords = new List<string>();
	public IList<string>	OWords = new List<string>();
	public IList<string>	PWords = new List<string>();
	public IList<string>	QWords = new List<string>();
	public IList<string>	RWords = new List<string>();
	public IList<string>	SWords = new List<string>();
	public IList<string>	TWords = new List<string>();
	public IList<string>	UWords = new List<string>();
	public IList<string>	VWords = new List<string>();
	public IList<string>	WWords = new List<string>();
	public IList<string>	XWords = new List<string>();
	public IList<string>	YWords = new List<string>();
	public IList<string>	ZWords = new List<string>();


	public string	sTestWord;

	/// <summary>
	/// Words from the chosen initial-letter list that start with the current three-letter prefix;
	/// every deeper prefix is filtered from this list, while lGetWordsContinued only holds the
	/// latest filtered result.
	/// </summary>
	IList<string>	lGetWordsThatStartWith = new List<string>();
	IList<string>	lGetWordsContinued = new List<string>();

	/// <summary>
	/// Prefixes already searched during the current GetPossibleWords call, one list per length from
	/// 3 to 12, read and extended by CheckedWordBefore.
	/// </summary>
	IList<string>	lCheckedWordBefore3 = new List<string>();
	IList<string>	lCheckedWordBefore4 = new List<string>();
	IList<string>	lCheckedWordBefore5 = new List<string>();
	IList<string>	lCheckedWordBefore6 = new List<string>();
	IList<string>	lCheckedWordBefore7 = new List<string>();
	IList<string>	lCheckedWordBefore8 = new List<string>();
	IList<string>	lCheckedWordBefore9 = new List<string>();
	IList<string>	lCheckedWordBefore10 = new List<string>();
	IList<string>	lCheckedWordBefore11 = new List<string>();
	IList<string>	lCheckedWordBefore12 = new List<string>();


	void Awake(){
		// MD is the shared instance other code reaches; the lists are split here once, so later
		// searches only read them.
		MD = this;

		CreateWordList();
	}

	void CreateWordList(){
		// Each asset is one comma-separated string and Split keeps every piece, so a trailing
		// comma gives an empty last entry, which StartsWith with a non-empty prefix never matches.
		lDictionary = taDictionary.text.Split(',');
		AWords = taAWords.text.Split(',');
		BWords = taBWords.text.Split(',');
		CWords = taCWords.text.Split(',');
		DWords = taDWords.text.Split(',');
		EWords = taEWords.text.Split(',');
		FWords = taFWords.text.Split(',');
		GWords = taGWords.text.Split(',');
		HWords = taHWords.text.Split(',');
		IWords = taIWords.text.Split(',');
		JWords = taJWords.text.Split(',');
		KWords = taKWords.text.Split(',');
		LWords = taLWords.text.Split(',');
		MWords = taMWords.text.Split(',');
		NWords = taNWords.text.Split(',');
		OWords = taOWords.text.Split(',');
		PWords = taPWords.text.Split(',');
		QWords = taQWords.text.Split(',');
		RWords = taRWords.text.Split(',');
		SWords = taSWords.text.Split(',');
		TWords = taTWords.text.Split(',');
		UWords = taUWords.text.Split(',');
		VWords = taVWords.text.Split(',');
		WWords = taWWords.text.Split(',');
		XWords = taXWords.text.Split(',');
		YWords = taYWords.text.Split(',');
		ZWords = taZWords.text.Split(',');
	}



	/// <summary>
	/// Writes only the words starting with "A", gathered in a list of its own, since CreateWordList
	/// has already replaced AWords with a fixed-size array.
	/// </summary>
	void SeparateWordsToFile(){
		IList<string> lAWords = new List<string>();
		for(int wordIndex = 0; wordIndex < lDictionary.Count; wordIndex++){
			if( lDictionary[wordIndex].StartsWith("A") )
				lAWords.Add(lDictionary[wordIndex]);
		}
		ToFile(lAWords, "AWords");
	}

	/// <summary>
	/// Writes the words to a text file named fileName plus ".txt", resolved against the process's
	/// working directory.
	/// </summary>
	public void ToFile(IList<string> words, string fileName){
		// Checks the same ".txt" name that it creates, so an existing file is kept.
		if(File.Exists(string.Empty+fileName+".txt")){
			Debug.Log(fileName+" already exists.");
			return;
		}

		// A comma follows each word, the same separator CreateWordList splits on, so this output
		// has the layout that method reads.
		var sw = File.CreateText(string.Empty+fileName+".txt");
		for(int i=0; i<words.Count; i++){
			sw.Write(string.Empty+words[i]+",");
		}

		sw.Close ();
	}




	/// <summary>
	/// Entry point of the search. The reset must run first: NotInList fills the first empty slot
	/// and CheckedWordBefore skips any prefix already in its list, so entries left from an earlier
	/// word would hide results.
	/// </summary>
	public void GetPossibleWords(string word){
		// Reset
		for(int i=0; i<sPossibleWords.Length; i++){
			if(sPossibleWords[i] != string.Empty)
				sPossibleWords[i] = string.Empty;
		}
		lGetWordsThatStartWith.Clear();
		lGetWordsContinued.Clear();
		lCheckedWordBefore3.Clear();
		lCheckedWordBefore4.Clear();
		lCheckedWordBefore5.Clear();
		lCheckedWordBefore6.Clear();
		lCheckedWordBefore7.Clear();
		lCheckedWordBefore8.Clear();
		lCheckedWordBefore9.Clear();
		lCheckedWordBefore10.Clear();
		lCheckedWordBefore11.Clear();
		lCheckedWordBefore12.Clear();


		// Letter counts must exist before GetWords runs, because every reservation made during the
		// search draws on wl.
		SetWordLetters(word);
		GetWords(word);
	}

	/// <summary>
	/// Counts each distinct character of word into wl; for example "LEVEL" gives L 2, E 2 and V 1
	/// in entries 0 to 2.
	/// </summary>
	void SetWordLetters(string word){
		char[] carray = word.ToCharArray();

		for(int i=0; i<wl.Length; i++){
			wl[i].sLetter = string.Empty;
			wl[i].iCount = 0;
			wl[i].iTotalCount = 0;
		}

		int countIndex = 0;
		for(int letterIndex = 0; letterIndex<carray.Length; letterIndex++){
			string currentLetter = carray[letterIndex].ToString();
			int letterCount = 1;
			// Counts the other positions holding the same character; letterCount starts at 1 for
			// this position itself.
			for(int secondLetterIndex = 0; secondLetterIndex<carray.Length; secondLetterIndex++){
				if(letterIndex == secondLetterIndex)
					continue;
				if(carray[letterIndex] == carray[secondLetterIndex]){
					letterCount++;
				}
			}
			if(letterCount == 1){
				wl[countIndex].sLetter = currentLetter;
				wl[countIndex].iCount = letterCount;
				wl[countIndex].iTotalCount = letterCount;
				countIndex++;
			}
			// A repeated letter is seen once per occurrence, so the scan over wl stores it only
			// the first time; in "LEVEL" the second E and the second L are skipped.
			if(letterCount > 1){
				var selected = false;
				for(int i=0; i<wl.Length; i++){
					if(currentLetter == wl[i].sLetter)
						selected = true;
				}
				if(!selected){
					wl[countIndex].sLetter = currentLetter;
					wl[countIndex].iCount = letterCount;
					wl[countIndex].iTotalCount = letterCount;
					countIndex++;
				}
			}
		}
	}


	/// <summary>
	/// Tries letter sequences depth first. Each level loops over every position, reserves a free
	/// letter through SetLetter and releases it with UnUseLetter once that branch is done, so the
	/// counts in wl track only the letters on the current path.
	/// </summary>
	public void GetWords(string word){
		print("GetWords() "+word+" "+word.Length);

		char[] carray = word.ToCharArray();
		for(int FirstLetterIndex = 0; FirstLetterIndex<carray.Length; FirstLetterIndex++){
			string firstLetter = string.Empty;
			// SetLetter returns an empty string when no free letter remains at or after this
			// index; the joined prefix is then shorter than its level, and the length checks
			// reject it.
			SetLetter(word, out firstLetter, FirstLetterIndex);

			for(int SecondLetterIndex = 0; SecondLetterIndex<carray.Length; SecondLetterIndex++){
				string secondLetter = string.Empty;
				SetLetter(word, out secondLetter, SecondLetterIndex);

				for(int ThirdLetterIndex = 0; ThirdLetterIndex<carray.Length; ThirdLetterIndex++){
					string thirdLetter = string.Empty;
					SetLetter(word, out thirdLetter, ThirdLetterIndex);

					var firstLetters = firstLetter+secondLetter+thirdLetter;
					// The deeper search starts only after a three-letter prefix matches some word.
					// With a two-letter input the third letter is always empty, so words under
					// three letters are never found.
					if(GetWordsThatStartWith(firstLetters, firstLetter)){

						FoundWord(firstLetters, 3);


						for(int FourthLetterIndex = 0; FourthLetterIndex<carray.Length; FourthLetterIndex++){
							string fourthLetter = string.Empty;
							SetLetter(word, out fourthLetter, FourthLetterIndex);

							var fourLetters = firstLetters+fourthLetter;
							// Each deeper level filters lGetWordsThatStartWith again, not the
							// previous level's result, and stops descending once no candidate
							// starts with the longer prefix.
							if(GetWordsContinued(fourLetters, 4)){
								
								FoundWord(fourLetters, 4);
								
								// These length guards stop the nesting at the input's length; the
								// deepest level builds twelve letters, so longer words are never
								// formed.
								if(carray.Length >= 5)
									for(int FifthLetterIndex = 0; FifthLetterIndex<carray.Length; FifthLetterIndex++){
										string fifthLetter = string.Empty;
										SetLetter(word, out fifthLetter, FifthLetterIndex);

										var fiveLetters = fourLetters+fifthLetter;
										if(GetWordsContinued(fiveLetters, 5)){
											
											FoundWord(fiveLetters, 5);
											
											if(carray.Length >= 6)
											for(int SixthLetterIndex = 0; SixthLetterIndex<carray.Length; SixthLetterIndex++){
												string sixthLetter = string.Empty;
												SetLetter(word, out sixthLetter, SixthLetterIndex);
												
												var sixLetters = fiveLetters+sixthLetter;
												if(GetWordsContinued(sixLetters, 6)){
													
													FoundWord(sixLetters, 6);

													if(carray.Length >= 7)
													for(int SeventhLetterIndex = 0; SeventhLetterIndex<carray.Length; SeventhLetterIndex++){
														string seventhLetter = string.Empty;
														SetLetter(word, out seventhLetter, SeventhLetterIndex);
														
														var sevenLetters = sixLetters+seventhLetter;
														if(GetWordsContinued(sevenLetters, 7)){

															FoundWord(sevenLetters, 7);
															
															if(carray.Length >= 8)
															for(int EightLetterIndex = 0; EightLetterIndex<carray.Length; EightLetterIndex++){
																string eightLetter = string.Empty;
																SetLetter(word, out eightLetter, EightLetterIndex);
																
																var eightLetters = sevenLetters+eightLetter;
																if(GetWordsContinued(eightLetters, 8)){
																	
																	FoundWord(eightLetters, 8);

																	if(carray.Length >= 9)
																	for(int NineLetterIndex = 0; NineLetterIndex<carray.Length; NineLetterIndex++){
																		string nineLetter = string.Empty;
																		SetLetter(word, out nineLetter, NineLetterIndex);
																		
																		var nineLetters = eightLetters+nineLetter;
																		if(GetWordsContinued(nineLetters, 9)){
																			
																			FoundWord(nineLetters, 9);
																			
																			if(carray.Length >= 10)
																			for(int TenLetterIndex = 0; TenLetterIndex<carray.Length; TenLetterIndex++){
																				string tenLetter = string.Empty;
																				SetLetter(word, out tenLetter, TenLetterIndex);
																				
																				var tenLetters = nineLetters+tenLetter;
																				if(GetWordsContinued(tenLetters, 10)){
																					
																					FoundWord(tenLetters, 10);

																					if(carray.Length >= 11)
																					for(int ElevenLetterIndex = 0; ElevenLetterIndex<carray.Length; ElevenLetterIndex++){
																						string elevenLetter = string.Empty;
																						SetLetter(word, out elevenLetter, ElevenLetterIndex);
																						
																						var elevenLetters = tenLetters+elevenLetter;
																						if(GetWordsContinued(elevenLetters, 11)){

																							FoundWord(elevenLetters, 11);
																							
																							if(carray.Length >= 12)
																							for(int TwelveLetterIndex = 0; TwelveLetterIndex<carray.Length; TwelveLetterIndex++){
																								string twelveLetter = string.Empty;
																								SetLetter(word, out twelveLetter, TwelveLetterIndex);
																								
																								var twelveLetters = elevenLetters+twelveLetter;
																								if(GetWordsContinued(twelveLetters, 12))
																									FoundWord(twelveLetters, 12);

																								// Releases the letter reserved at this level before
																								// the loop tries the next index.
																								UnUseLetter(twelveLetter);
																							}
																						}
																						
																						UnUseLetter(elevenLetter);
																					}
																				}

																				UnUseLetter(tenLetter);
																			}
																		}

																		UnUseLetter(nineLetter);
																	}
																}
																
																UnUseLetter(eightLetter);
															}
														}
														
														UnUseLetter(seventhLetter);
													}
												}
												
												UnUseLetter(sixthLetter);
											}
										}

										UnUseLetter(fifthLetter);
									}
							}

							UnUseLetter(fourthLetter);
						}
					}


					UnUseLetter(thirdLetter);
				}

				UnUseLetter(secondLetter);
			}

			UnUseLetter(firstLetter);
		}
	}


	/// <summary>
	/// Starts a new candidate set for a three-letter prefix. It returns false when the prefix was
	/// seen before in this call or its length is not 3; otherwise it loads the words that start
	/// with the prefix from the list chosen by firstLetter.
	/// </summary>
	bool GetWordsThatStartWith(string firstLetters, string firstLetter){
		if(firstLetters.Length == 3 && !CheckedWordBefore(firstLetters, 3)){
			print("GetWordsThatStartWith "+firstLetters.Length+" "+firstLetters);
			lGetWordsThatStartWith.Clear();

			IList<string>	wordList = new List<string>();
			// Only the uppercase letters A to Z select a list; any other first letter leaves
			// wordList empty, so the method returns false and that branch is skipped.
			switch(firstLetter){
			case "A":
				wordList = AWords;
				break;
			case "B":
				wordList = BWords;
				break;
			case "C":
				wordList = CWords;
				break;
			case "D":
				wordList = DWords;
				break;
			case "E":
				wordList = EWords;
				break;
			case "F":
				wordList = FWords;
				break;
			case "G":
				wordList = GWords;
				break;
			case "H":
				wordList = HWords;
				break;
			case "I":
				wordList = IWords;
				break;
			case "J":
				wordList = JWords;
				break;
			case "K":
				wordList = KWords;
				break;
			case "L":
				wordList = LWords;
				break;
			case "M":
				wordList = MWords;
				break;
			case "N":
				wordList = NWords;
				break;
			case "O":
				wordList = OWords;
				break;
			case "P":
				wordList = PWords;
				break;
			case "Q":
				wordList = QWords;
				break;
			case "R":
				wordList = RWords;
				break;
			case "S":
				wordList = SWords;
				break;
			case "T":
				wordList = TWords;
				break;
			case "U":
				wordList = UWords;
				break;
			case "V":
				wordList = VWords;
				break;
			case "W":
				wordList = WWords;
				break;
			case "X":
				wordList = XWords;
				break;
			case "Y":
				wordList = YWords;
				break;
			case "Z":
				wordList = ZWords;
				break;
			}

			for(int wordIndex = 0; wordIndex<wordList.Count; wordIndex++){
				if(wordList[wordIndex].StartsWith(firstLetters)){
					lGetWordsThatStartWith.Add(wordList[wordIndex]); 
				}
			}
			if(lGetWordsThatStartWith.Count > 0){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Applies the same checks to longer prefixes: the length must equal letterCount and the prefix
	/// must be new at that length. Candidates come from the three-letter list.
	/// </summary>
	bool GetWordsContinued(string firstLetters, int letterCount){
		if(firstLetters.Length == letterCount && !CheckedWordBefore(firstLetters, letterCount)){
			print("GetWordsContinued "+firstLetters.Length+" "+firstLetters);
			lGetWordsContinued.Clear();
			
			for(int wordIndex = 0; wordIndex<lGetWordsThatStartWith.Count; wordIndex++){
				if(lGetWordsThatStartWith[wordIndex].StartsWith(firstLetters)){
					lGetWordsContinued.Add(lGetWordsThatStartWith[wordIndex]); 
				}
			}
			if(lGetWordsContinued.Count > 0){
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Reserves the first free letter at or after index by trying CanUseLetter position by
	/// position; letter stays empty if none is free before the end. For "LEVEL" with both L
	/// reserved, index 0 gives E.
	/// </summary>
	void SetLetter(string word, out string letter, int index){
		letter = string.Empty;
		while(index < word.Length){
			var repeatStop = false;
			var can = CanUseLetter(word[index].ToString());
			if(!can){
				letter = string.Empty;
				index++;
			}
			// This stops as soon as a letter is reserved.
			if(can == true){
				letter = word[index].ToString();
				repeatStop = true;
			}
			if(repeatStop)
				break;
		}
	}

	/// <summary>
	/// Takes one use of letter from wl while any remains; it returns false when the count is 0 or
	/// when the letter has no entry.
	/// </summary>
	bool CanUseLetter(string letter){
		for(int i=0; i<wl.Length; i++){
			if(letter == wl[i].sLetter){
				if(wl[i].iCount == 0)
					return false;
				if(wl[i].iCount > 0){
					wl[i].iCount--;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Gives one use of letter back to its entry. An empty letter from a failed SetLetter is
	/// ignored, which keeps reservations and releases balanced.
	/// </summary>
	void UnUseLetter(string letter){
		if(letter != string.Empty)
		for(int i=0; i<wl.Length; i++){
			if(letter == wl[i].sLetter){
				wl[i].iCount++;
				continue;
			}
		}
	}


	/// <summary>
	/// Stores word when it exactly equals a candidate in the three-letter list; handling of result
	/// slots, including duplicates, is left to NotInList.
	/// </summary>
	public bool FoundWord(string word, int letterCount){
		for(int i=0; i<lGetWordsThatStartWith.Count; i++){
			if(word == lGetWordsThatStartWith[i]){
				NotInList(lGetWordsThatStartWith[i]);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Looks word up in the list for its length and records it when absent, so the first call with
	/// a prefix returns false and later calls return true. A length outside 3 to 12 uses a fresh
	/// empty list and returns false.
	/// </summary>
	bool CheckedWordBefore(string word, int letterCount){
		IList<string> list = new List<string>();
		var found = false;
		switch(letterCount){
			case 3:
				list = lCheckedWordBefore3;
				break;
			case 4:
				list = lCheckedWordBefore4;
				break;
			case 5:
				list = lCheckedWordBefore5;
				break;
			case 6:
				list = lCheckedWordBefore6;
				break;
			case 7:
				list = lCheckedWordBefore7;
				break;
			case 8:
				list = lCheckedWordBefore8;
				break;
			case 9:
				list = lCheckedWordBefore9;
				break;
			case 10:
				list = lCheckedWordBefore10;
				break;
			case 11:
				list = lCheckedWordBefore11;
				break;
			case 12:
				list = lCheckedWordBefore12;
				break;
		}
		for(int i=0; i<list.Count; i++){
			if(word == list[i]){
				found = true;
				return true;
			}
		}
		if(!found)
			list.Add(word);
		return false;
	}

	/// <summary>
	/// Puts word into the first empty slot unless a filled slot before it already holds word; it
	/// returns true only for such a duplicate.
	/// </summary>
	public bool NotInList(string word){
		for(int i=0; i<sPossibleWords.Length; i++){
			// After the reset, filled slots stay contiguous from index 0, so reaching an empty
			// slot means word has not been stored yet.
			if(sPossibleWords[i] == string.Empty){
				sPossibleWords[i] = word;
				break;
			}
			if(sPossibleWords[i] != string.Empty && word == sPossibleWords[i]){
				return true;
			}
		}
		return false;
	}

}
