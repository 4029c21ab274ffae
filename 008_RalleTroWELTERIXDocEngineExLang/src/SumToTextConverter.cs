/*
 * Spells a numeric string out in Russian words, optionally followed by a unit such as roubles with
 * kopecks, grams or tonnes, including metric prefixes like кило- and милли-. A single shared
 * instance holds the word tables. Convert splits the number at its separator, resolves the unit
 * through GetMeasure, and turns the integer part into words group by group via GetThreeDigits.
 * GetNumberStringValue then renders the word list, choosing each word's ending from the CaseValue
 * of the word before it. The fractional part is either printed as digits with a declined minor
 * unit or spelled out in successively smaller units, and GetMeasure stores each derived smaller
 * unit on the shared Measure entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
	/// <summary>
	/// Конвертер числа в строковое представление.
	/// Поддерживает русский язык.
	/// </summary>
	public class SumToTextConverter
	{
		/// <summary>
		/// Builds every lookup table once; the constructor is private and only the static instance
		/// exists, so these lists are shared by all callers.
		/// </summary>
		private SumToTextConverter()
		{
			// Numerals keyed by their exact digit string; 1–19, the tens and the hundreds each
			// have a whole entry, so GetThreeDigits names any three-digit group with at most three
			// words. CaseValue sets the ending of the following noun: First after один, Second
			// after два–четыре, and the Word default Third for the rest, including ноль and 11–19.
			// The two SpecialSimpleDigit entries carry the feminine form used before a
			// FirstDeclination noun.
			_simpleDigitClassDictionary = new List<SimpleDigit>
			                              	{
												new SimpleDigit{Name = "ноль", DigitIndex = 0, MatchValue = "0"},
												new SpecialSimpleDigit{Name = "один", DigitIndex = 0, MatchValue = "1", CaseValue = Case.First, AlternativeValue = "одна"},
												new SpecialSimpleDigit{Name="два", DigitIndex = 0 ,MatchValue = "2", CaseValue = Case.Second, AlternativeValue = "две"},
												new SimpleDigit{Name="три", DigitIndex = 0 ,MatchValue = "3", CaseValue = Case.Second},
												new SimpleDigit{Name="четыре", DigitIndex = 0 ,MatchValue = "4", CaseValue = Case.Second},
                                                new SimpleDigit{Name="пять", DigitIndex = 0 ,MatchValue = "5"},
                                                new SimpleDigit{Name="шесть", DigitIndex = 0 ,MatchValue = "6"},
                                                new SimpleDigit{Name="семь", DigitIndex = 0 ,MatchValue = "7"},
                                                new SimpleDigit{Name="восемь", DigitIndex = 0 ,MatchValue = "8"},
                                                new SimpleDigit{Name="девять", DigitIndex = 0 ,MatchValue = "9"},
                                                new SimpleDigit{Name="десять", DigitIndex = 0 ,MatchValue = "10"},
                                                new SimpleDigit{Name="одиннадцать", DigitIndex = 0 ,MatchValue = "11"},
                                                new SimpleDigit{Name="двенадцать", DigitIndex = 0 ,MatchValue = "12"},
                                                new SimpleDigit{Name="тринадцать", DigitIndex = 0 ,MatchValue = "13"},
                                                new SimpleDigit{Name="четырнадцать", DigitIndex = 0 ,MatchValue = "14"},
                                                new SimpleDigit{Name="пятнадцать", DigitIndex = 0 ,MatchValue = "15"},
                                                new SimpleDigit{Name="шестнадцать", DigitIndex = 0 ,MatchValue = "16"},
                                                new SimpleDigit{Name="семнадцать", DigitIndex = 0 ,MatchValue = "17"},
                                                new SimpleDigit{Name="восемнадцать", DigitIndex = 0 ,MatchValue = "18"},
                                                new SimpleDigit{Name="девятнадцать", DigitIndex = 0 ,MatchValue = "19"},
                                                new SimpleDigit{Name="двадцать", DigitIndex = 0 ,MatchValue = "20"},
                                                new SimpleDigit{Name="тридцать", DigitIndex = 0 ,MatchValue = "30"},
                                                new SimpleDigit{Name="сорок", DigitIndex = 0 ,MatchValue = "40"},
                                                new SimpleDigit{Name="пятьдесят", DigitIndex = 0 ,MatchValue = "50"},
                                                new SimpleDigit{Name="шестьдесят", DigitIndex = 0 ,MatchValue = "60"},
                                                new SimpleDigit{Name="семьдесят", DigitIndex = 0 ,MatchValue = "70"},
                                                new SimpleDigit{Name="восемьдесят", DigitIndex = 0 ,MatchValue = "80"},
                                                new SimpleDigit{Name="девяносто", DigitIndex = 0 ,MatchValue = "90"},
                                                new SimpleDigit{Name="сто", DigitIndex = 0 ,MatchValue = "100"},
                                                new SimpleDigit{Name="двести", DigitIndex = 0 ,MatchValue = "200"},
                                                new SimpleDigit{Name="триста", DigitIndex = 0 ,MatchValue = "300"},
                                                new SimpleDigit{Name="четыреста", DigitIndex = 0 ,MatchValue = "400"},
                                                new SimpleDigit{Name="пятьсот", DigitIndex = 0 ,MatchValue = "500"},
                                                new SimpleDigit{Name="шестьсот", DigitIndex = 0 ,MatchValue = "600"},
                                                new SimpleDigit{Name="семьсот", DigitIndex = 0 ,MatchValue = "700"},
                                                new SimpleDigit{Name="восемьсот", DigitIndex = 0 ,MatchValue = "800"},
                                                new SimpleDigit{Name="девятьсот", DigitIndex = 0 ,MatchValue = "900"}
			                              	};

            // Scale words keyed by the index of a three-digit group counted from the right, 1 for
            // thousands up to 4 for trillions; group 0 and groups above 4 get no scale word.
            _compositDigitClassDictionary = new List<Digit>
			                                {
			                                    new Digit
			                                        {
			                                            Name = "тысяча",
			                                            Basis = "тысяч",
			                                            DigitIndex = 1,
			                                            Declination = new FirstDeclination()
			                                        },
			                                    new Digit
			                                        {
			                                            Name = "миллион",
			                                            Basis = "миллион",
			                                            DigitIndex = 2,
			                                            Declination = new ClassicSecondDeclination()
			                                        },
			                                    new Digit
			                                        {
			                                            Name = "миллиард",
			                                            Basis = "миллиард",
			                                            DigitIndex = 3,
			                                            Declination = new ClassicSecondDeclination()
			                                        },
			                                    new Digit
			                                        {
			                                            Name = "триллион",
			                                            Basis = "триллион",
			                                            DigitIndex = 4,
			                                            Declination = new ClassicSecondDeclination()
			                                        }
			                                };

			// Units looked up by Code. The rouble entry keeps two fractional digits, printed as
			// digits with kopecks; грамм has no smaller unit here, so GetMeasure derives one from
			// the prefix table; тонна already names килограмм as its smaller unit.
			_measures = new List<Measure>
			            	{
			            		new Measure
			            			{
			            				Code = "rur",
			            				HighMeasure =
			            					new Word
			            						{
			            							Name = "рубль",
			            							Basis = "рубл",
			            							Declination = new SecondDeclinationWithEnd(),
			            						},
			            				LowMeasure =
			            					new Word
			            						{
			            							Name = "копейка",
			            							Basis = "копейк",
			            							Declination = new FirstDeclination(),
			            						},
			            				LowMeasureDigits = 2,
			            				HasFractionalPart = true,
			            			},
			            		new Measure
			            			{
			            				Code = "грамм",
			            				HighMeasure =
			            					new Word
			            						{
			            							Name = "грамм",
			            							Basis = "грамм",
			            							Declination = new SecondUninclinableDeclination(),
			            						},
			            			},
			            		new DerrivativeMeasure
			            			{
			            				Code = "тонна",
			            				BaseMeasureCode = "грамм",
			            				HighMeasure =
			            					new Word
			            						{
			            							Name = "тонна",
			            							Basis = "тонн",
			            							Declination = new FirstDeclination(),
			            						},
			            				LowMeasure =
			            					new Word
			            						{
			            							Name = "килограмм",
			            							Basis = "килограмм",
			            							Declination = new SecondUninclinableDeclination(),
			            						}
			            			}
			            	};

			// Because ToString returns Prefix, String.Join in GetMeasure builds a regex
			// alternation from this list. GetLowMeasure finds the next smaller prefix by dividing
			// a factor by 1000, e.g. кило 1000 → 1 (the bare unit), 1 → милли, милли 0.001 →
			// микро.
			_measurePrefixList =
				new List<DerrivativeMeasureEnding>
					{
						new DerrivativeMeasureEnding{Prefix = "милли", Multiplier = 0.001},
						new DerrivativeMeasureEnding{Prefix = "микро", Multiplier = 0.000001},
						new DerrivativeMeasureEnding{Prefix = "нано", Multiplier = 0.000000001},
						new DerrivativeMeasureEnding{Prefix = "кило", Multiplier = 1000},
						new DerrivativeMeasureEnding{Prefix = "мега", Multiplier = 1000000},
						new DerrivativeMeasureEnding{Prefix = "гига", Multiplier = 1000000000},
					};

			// Placed first when the integer part starts with "-"; as the first word it gets
			// Case.None and renders as its bare basis.
			_minusWord = new Word
			             	{
			             		Name = "минус",
			             		Basis = "минус",
			             		Declination = new SecondUninclinableDeclination()
			             	};
		}

		private readonly List<SimpleDigit> _simpleDigitClassDictionary;

		private readonly List<Digit> _compositDigitClassDictionary;

		private readonly List<Measure> _measures;

		private readonly List<DerrivativeMeasureEnding> _measurePrefixList;

		private readonly Word _minusWord;

		/// <summary>
		/// Strategy that appends an ending to a Word's Basis according to the Case picked from the
		/// preceding word.
		/// </summary>
		abstract class Declination
		{
			public abstract string BuildCorrectForm(string basis, Case c);
		}

		class UnInclinableDeclination : Declination
		{
			public override string BuildCorrectForm(string basis, Case c)
			{
				return basis;
			}
		}

		/// <summary>
		/// Masculine nouns of the миллион type: First and None keep the basis, Second adds "а" and
		/// Third adds "ов", so "миллион" becomes "миллиона" after два and "миллионов" after пять.
		/// </summary>
		class ClassicSecondDeclination : Declination
		{
			public override string BuildCorrectForm(string basis, Case c)
			{
				string form = basis;
				switch (c)
				{
					case Case.Second:
						form += "а";
						break;
					case Case.Third:
						form += "ов";
						break;
				}
				return form;
			}
		}

		/// <summary>
		/// Feminine nouns: First adds "а", Second adds "ы" or "и" depending on the final letter,
		/// and Third uses the bare basis.
		/// </summary>
		class FirstDeclination : Declination
		{
			private const string Sonor = "нрлм";

			public override string BuildCorrectForm(string basis, Case c)
			{
				string form = basis;
				switch (c)
				{
					case Case.First:
						form += "а";
						break;
					case Case.Second:
						// A basis ending in н, р, л or м takes "ы", so "тонн" gives "тонны", while
						// "тысяч" and "копейк" give "тысячи" and "копейки".
						if (Regex.IsMatch(form, string.Format("[{0}]$", Sonor)))
						{
							form += "ы";
						}
						else
						{
							form += "и";
						}
						break;
					case Case.Third:
						// For example "копейк" becomes "копеек", while "тысяч" and "тонн" pass
						// through unchanged.
						form = Regex.Replace(form, "йк$", "ек");
						break;
				}
				return form;
			}
		}

		/// <summary>
		/// Nouns with a soft ending in each case, e.g. "рубл" gives "рубль", "рубля" and "рублей";
		/// Case.None leaves the basis bare.
		/// </summary>
		class SecondDeclinationWithEnd : Declination
		{
			public override string BuildCorrectForm(string basis, Case c)
			{
				string form = basis;
				switch (c)
				{
					case Case.First:
						form += "ь";
						break;
					case Case.Second:
						form += "я";
						break;
					case Case.Third:
						form += "ей";
						break;
				}
				return form;
			}
		}

		/// <summary>
		/// Units like грамм and килограмм: only Second adds "а" ("грамма" after два–четыре); every
		/// other case returns the basis, so five grams read "грамм".
		/// </summary>
		class SecondUninclinableDeclination : Declination
		{
			public override string BuildCorrectForm(string basis, Case c)
			{
				string form = basis;
				switch (c)
				{
					case Case.Second:
						form += "а";
						break;
				}
				return form;
			}
		}

		/// <summary>
		/// Ending category chosen from the preceding word: None for the first word of a list, First
		/// after один, Second after два, три and четыре, Third otherwise.
		/// </summary>
		private enum Case
		{
			None,
			First,
			Second,
			Third
		}

		class Word
		{
			public string Name { get; set; }
			public string Basis { get; set; }
			public Declination Declination { get; set; }
			/// <summary>
			/// Case this word imposes on the next word in GetNumberStringValue; it defaults to
			/// Third, which every entry keeps unless it sets another value.
			/// </summary>
			public Case CaseValue { get; set; }

			public Word()
			{
				CaseValue = Case.Third;
			}

			/// <summary>
			/// An empty Name yields an empty string without touching Declination; otherwise the
			/// Basis is declined for the case the caller passes.
			/// </summary>
			public virtual string GetStringValue(Case c)
			{
				string result = string.Empty;
				if (string.IsNullOrEmpty(Name))
				{
					return result;
				}
				return Declination.BuildCorrectForm(Basis, c);
			}
		}

		class Digit : Word
		{
			public int DigitIndex { get; set; }
		}

		/// <summary>
		/// Numeral whose MatchValue is the digit string it names, used as the lookup key in
		/// GetThreeDigits.
		/// </summary>
		class SimpleDigit : Digit
		{
			public string MatchValue { get; set; }

			/// <summary>
			/// Ignores the case, so numerals keep one form whatever precedes them.
			/// </summary>
			public override string GetStringValue(Case c)
			{
				return Name;
			}
		}

		class SpecialSimpleDigit : SimpleDigit
		{
			public string AlternativeValue { get; set; }

			/// <summary>
			/// An overload, not an override: GetNumberStringValue calls it with the next word's
			/// Declination, and it returns the feminine form only before a FirstDeclination word,
			/// e.g. "две тысячи" but "два миллиона". When the numeral is last in the list, the
			/// case-based method runs instead and Name is returned.
			/// </summary>
			public string GetStringValue(Declination s)
			{
				if (s is FirstDeclination)
				{
					return AlternativeValue;
				}
				return Name;
			}
		}

		/// <summary>
		/// Unit description; HighMeasure follows the integer part and LowMeasure names the
		/// fractional remainder.
		/// </summary>
		class Measure
		{
			public string Code { get; set; }
			public Word HighMeasure { get; set; }
			public Word LowMeasure { get; set; }
			/// <summary>
			/// True prints the fraction as digits with LowMeasure (kopecks); false spells it out in
			/// successively smaller units.
			/// </summary>
			public bool HasFractionalPart { get; set; }
			/// <summary>
			/// Number of fractional digits kept when HasFractionalPart is set; extra digits are cut
			/// off, not rounded.
			/// </summary>
			public int LowMeasureDigits { get; set; }
		}

		interface IDerivative
		{
			double Multiplier { get; set; }
		}

		class DerrivativeMeasureEnding : IDerivative
		{
			public string Prefix { get; set; }
			public double Multiplier { get; set; }

			/// <summary>
			/// Makes String.Join over the prefix list produce the prefixes separated by "|" for the
			/// regex in GetMeasure.
			/// </summary>
			public override string ToString()
			{
				return Prefix;
			}
		}

		/// <summary>
		/// GetMeasure returns instances of this for prefixed codes, with the prefix factor and the
		/// bare unit's code in BaseMeasureCode.
		/// </summary>
		class DerrivativeMeasure : Measure, IDerivative
		{
			public double Multiplier { get; set; }
			public string BaseMeasureCode { get; set; }
		}

		/// <summary>
		/// Created once when the type initializes; GetInstance always returns this object.
		/// </summary>
		private static readonly SumToTextConverter _instance = new SumToTextConverter();

		public static SumToTextConverter GetInstance()
		{
			return _instance;
		}


		/// <summary>
		/// Конвертировать число в его строковое представление с указанием единицы измерения.
		/// В качестве разделителей могут выступать как точки, так и запятые.
		/// </summary>
		public string Convert(string value, string measure)
		{
			// Null or empty input gives an empty string before any parsing.
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}
			// Both "," and "." act as the decimal separator; more than one separator throws
			// FormatException, e.g. for "1.000,5".
			string[] numberPartList = value.Split(new[] { ',', '.' });
			if (numberPartList.Length > 2)
			{
				throw new FormatException("Неверный формат числа");
			}
			
			// With no unit only the integer part is spelled out and any fractional part is
			// dropped.
			if (measure == null)
			{
				return GetUpperFirstLetterString(GetIntegerPartString(numberPartList[0], null));
			}
			
			// Unit codes are matched in lower case; an unknown unit makes the whole result empty,
			// e.g. Convert("5", "kg").
			Measure receivedMeasure = GetMeasure(measure.ToLower());

			if (receivedMeasure == null)
			{
				return string.Empty;
			}
			string integerPartString = GetIntegerPartString(numberPartList[0], receivedMeasure);
			string fractionalPart = numberPartList.Length > 1 ? numberPartList[1] : string.Empty;
			// Only a unit with HasFractionalPart set, the plain rur entry, takes the
			// digit-and-kopeck branch; the rest spell the remainder out in smaller units.
			string fractionalPartString = receivedMeasure.HasFractionalPart
			                              	? GetFractionalPartString(fractionalPart, receivedMeasure)
			                              	: GetConvertedFractionalPartString(fractionalPart, receivedMeasure);
			// Trace: "1234.5" with "rur" gives "Одна тысяча двести тридцать четыре рубля 50
			// копеек".
			string strResult = GetUpperFirstLetterString(string.Format("{0} {1}", integerPartString, fractionalPartString));
			// Removes the trailing space the format leaves when the fractional text is empty.
			return strResult.TrimEnd();
		}

		/// <summary>
		/// Uppercases only the first character; empty input returns empty.
		/// </summary>
		private string GetUpperFirstLetterString(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return string.Empty;
			}
			return str[0].ToString().ToUpper() + str.Substring(1);
		}

		/// <summary>
		/// Resolves a unit code, possibly carrying a metric prefix, to a Measure whose LowMeasure
		/// names the next smaller unit.
		/// </summary>
		private Measure GetMeasure(string measure)
		{
			if (string.IsNullOrEmpty(measure))
			{
				return null;
			}
			
			// если есть префикс - то только выбранная из списка мера
			Match measureMatch = Regex.Match(measure, string.Format("^({0})([^ ]+$)", String.Join("|", _measurePrefixList)));
			// The prefix must be followed by at least one non-space character, so "кило" alone is
			// looked up as a plain code; on a match the prefix is stripped, e.g. "килограмм"
			// becomes "грамм".
			measure = measureMatch.Success ? measureMatch.Groups[2].Value : measure;
			// Without a match Groups[1] is empty, no prefix equals it, and this stays null.
			DerrivativeMeasureEnding derrivativeMeasureEnding =
				_measurePrefixList.FirstOrDefault(m => m.Prefix == measureMatch.Groups[1].Value);

			Measure receivedMeasure = _measures.FirstOrDefault(m => m.Code == measure);

			if (receivedMeasure == null)
			{
				return null;
			}
			// A prefixed code yields a fresh DerrivativeMeasure: "килограмм" gets HighMeasure
			// "килограмм", factor 1000 and LowMeasure "грамм" from GetLowMeasure.
			if (measureMatch.Success)
			{
				Word highMeasure = new Word
				                      	{
				                      		Name = derrivativeMeasureEnding.Prefix + receivedMeasure.HighMeasure.Name,
				                      		Basis = derrivativeMeasureEnding.Prefix + receivedMeasure.HighMeasure.Basis,
				                      		Declination = receivedMeasure.HighMeasure.Declination,
				                      	};
				Word lowMeasure = GetLowMeasure(receivedMeasure, measureMatch.Groups[2].Value, derrivativeMeasureEnding);
				return new DerrivativeMeasure
				       	{
				       		BaseMeasureCode = measureMatch.Groups[2].Value,
				       		Multiplier = derrivativeMeasureEnding.Multiplier,
				       		HighMeasure = highMeasure,
				       		LowMeasure = lowMeasure,
				       	};
			}

			// A plain unit lacking a smaller unit gets one derived and stored on the shared entry,
			// so later calls reuse it; for "грамм" this is "миллиграмм".
			receivedMeasure.LowMeasure = receivedMeasure.LowMeasure ?? GetLowMeasure(receivedMeasure, receivedMeasure.Code, derrivativeMeasureEnding); 
			return receivedMeasure;
		}

		/// <summary>
		/// Finds the unit one factor of 1000 below a prefixed or plain unit.
		/// </summary>
		private Word GetLowMeasure(Measure parentMeasure, string measureCode,
		                           DerrivativeMeasureEnding measurePrefix)
		{
			// No prefix counts as factor 1.
			double multiplier = measurePrefix != null ? measurePrefix.Multiplier : 1;
			// First looks for a listed derivative unit with this code, then takes the bare unit
			// itself when the prefix was кило (1000/1000 == 1).
			Measure lowMeasure =
				_measures.Where(m => m is DerrivativeMeasure).Select(d => new{d, dd = d as DerrivativeMeasure}).Where(
					c => c.d.Code == measureCode).Select(c => c.dd).FirstOrDefault() ??
				(multiplier/1000 == 1 ? _measures.FirstOrDefault(m => m.Code == measureCode) : null);

			// Used only when no unit was found above: builds the prefixed name one factor of 1000
			// lower, e.g. мега 1000000 → кило, bare 1 → 0.001 → милли; a factor with no such
			// prefix, such as нано, leaves the result null.
			var multiplierEnding = _measurePrefixList.FirstOrDefault(m => m.Multiplier == multiplier / 1000);

			return lowMeasure != null
				? lowMeasure.HighMeasure
				: multiplierEnding != null
				  ? new Word
				  	{
				  		Name = multiplierEnding.Prefix + parentMeasure.HighMeasure.Name,
				  		Basis = multiplierEnding.Prefix + parentMeasure.HighMeasure.Basis,
				  		Declination = parentMeasure.HighMeasure.Declination
				  	}
				  : null;

		}

		/// <summary>
		/// Spells out the integer part with an optional leading minus, appending the unit word
		/// last.
		/// </summary>
		private string GetIntegerPartString(string value, Measure measure)
		{
			//Если есть единица измерения
			//необходимо выводить ее сразу после основного числа
			var digits = new List<Word>();
			// Only a leading "-" is recognized as a sign.
			if (value.StartsWith("-"))
			{
				digits.Add(_minusWord);
				value = value.Remove(0, 1);
			}
			//Добиваем строку слева до кратности 3, разряды считаем слева 
			int reminder = value.Length%3;
			if (reminder != 0)
			{
				value = string.Format("{0}{1}", new string('0', 3 - reminder), value);
			}
			// An all-zero input collapses to "0", which yields no numeral words and reaches the
			// ноль fallback below.
			if (Regex.IsMatch(value, "^0+$"))
			{
				value = "0";
			}
			//get length of classIndex
			int digitIndex = value.Length/3 - 1;
			//split the digits by three and get describe each
			while (value.Length > 0)
			{
				string currendTriDigit;
				// After padding each chunk is three characters, apart from the collapsed "0";
				// digitIndex counts down from the leftmost group, e.g. "1234" → "001234" gives
				// "001" at index 1 (тысяча) and "234" at 0.
				if (value.Length > 3)
				{
					currendTriDigit = value.Substring(0, 3);
					value = value.Remove(0, 3);
				}
				else
				{
					currendTriDigit = value;
					value = "";
				}
				// Groups that are all zero contribute no words and no scale word, so "1000000"
				// reads "один миллион".
				digits.AddRange(GetThreeDigits(currendTriDigit, digitIndex));
				digitIndex--;
			}
			// Reached for zero and for an empty integer part such as ",50", which then reads "ноль
			// рублей".
			if (digits.Count == 0)
			{
				digits.Add(_simpleDigitClassDictionary.FirstOrDefault(s => s.MatchValue == "0"));
			}
			// The unit goes last so GetNumberStringValue declines it by the final numeral, e.g.
			// "2" → "два рубля", "5" → "пять рублей".
			if (measure != null)
			{
				digits.Add(measure.HighMeasure);
			}
			return GetNumberStringValue(digits);
		}

		/// <summary>
		/// Renders the fraction as digits plus the declined minor unit, e.g. "1.03" → "03 копейки".
		/// </summary>
		private string GetFractionalPartString(string value, Measure measure)
		{
			// Right-pads a short fraction to LowMeasureDigits, so "5" means 50 and an empty
			// fraction becomes "00".
			if (value.Length < 2)
			{
				value += new string('0', measure.LowMeasureDigits - value.Length);
			}
			if (measure.LowMeasure == null)
			{
				return string.Empty;
			}
			// Extra digits are truncated, e.g. "1.999" keeps "99".
			if (value.Length > measure.LowMeasureDigits)
			{
				value = value.Substring(0, measure.LowMeasureDigits);
			}

			var digits = new List<Word>();

			// Index 0 adds no scale word, so only numerals are collected and the last one's
			// CaseValue picks the unit ending.
			digits.AddRange(GetThreeDigits(value, 0));

			if (digits.Count == 0)
			{
				digits.Add(_simpleDigitClassDictionary.FirstOrDefault(s => s.MatchValue == "0"));
			}

			// "21" ends with один (First) → "копейка"; "00" falls back to ноль (Third) → "копеек".
			string declinatedWord = measure.LowMeasure.GetStringValue(digits.Last().CaseValue);
			// The digits themselves are printed, not their words.
			return string.Format("{0} {1}", value, declinatedWord);
		}

		/// <summary>
		/// Spells the fraction as further units, one step down per three digits, e.g. "1.5"
		/// килограмм → "пятьсот грамм" and fraction "0005" → "пятьсот миллиграмм".
		/// </summary>
		private string GetConvertedFractionalPartString(string value, Measure measure)
		{
			if (measure.LowMeasure == null)
			{
				return string.Empty;
			}
			//Добиваем строку справа до кратности 3, разряды считаем слева 
			int reminder = value.Length%3;
			// Right-padding makes "5" mean 500 of the next unit.
			if (reminder != 0)
			{
				value += new string('0', 3 - reminder);
			}

			var digits = new List<Word>();

			// Stops when the digits run out or the current unit has no smaller unit.
			while (value.Length > 0 && measure != null && measure.LowMeasure != null)
			{
				//Если есть единица измерения
				//необходимо выводить ее сразу после основного числа
				string currendTriDigit = value.Substring(0, 3);
				value = value.Remove(0, 3);
				// Steps down one unit per group by resolving the current LowMeasure by name, e.g.
				// килограмм → грамм → миллиграмм; the step happens even for an all-zero group.
				measure = GetMeasure(measure.LowMeasure.Name);
				int digitCountBefore = digits.Count;
				digits.AddRange(GetThreeDigits(currendTriDigit, 0));

				// A unit word follows only groups that produced numerals, so zero groups stay
				// silent.
				if (digits.Count > digitCountBefore)
				{
					digits.Add(measure.HighMeasure);
				}
			}
			return GetNumberStringValue(digits);
		}

		/// <summary>
		/// Joins the words with single spaces, declining each by its neighbour.
		/// </summary>
		private string GetNumberStringValue(List<Word> list)
		{
			string strValue = string.Empty;
			for (int i = 0; i < list.Count; i++)
			{
				Word word = list[i];
				// The feminine choice depends on the next word, so it applies only when one
				// exists.
				if (i < list.Count - 1 && list[i] is SpecialSimpleDigit)
				{
					strValue += string.Format(
						"{0} ",
						(word as SpecialSimpleDigit).GetStringValue(list[i + 1].Declination));
					continue;
				}
				// Every other word uses the previous word's CaseValue, or Case.None at the start.
				strValue += string.Format(
					"{0} ",
					word.GetStringValue(i > 0 ? list[i - 1].CaseValue : Case.None));
			}
			
			return strValue.TrimEnd();
		}

		/// <summary>
		/// Names one group of up to three digits as numeral words plus the scale word for
		/// digitIndex.
		/// </summary>
		private IEnumerable<Word> GetThreeDigits(string value, int digitIndex)
		{
			var wordDescription = new List<Word>();
			// All-zero groups return no words and also skip the scale word.
			if (Regex.IsMatch(value, "^0+$"))
			{
				return wordDescription;
			}
			// Scans left to right skipping zeros: at each nonzero digit the whole remaining tail
			// is tried first, which catches 10–19 and exact tails; otherwise the digit with
			// trailing zeros names the hundreds or tens.
			for (int i = 0; i < value.Length; i++)
			{
				if (value[i] != '0')
				{
					// "215" → "200" двести, then tail "15" пятнадцать; "021" → двадцать, then
					// один.
					SimpleDigit currentValue =
						_simpleDigitClassDictionary.FirstOrDefault(d => d.MatchValue == value.Substring(i));
					if (currentValue != null)
					{
						wordDescription.Add(currentValue);
						break;
					}
					string digitMatchValue = value[i] + new string('0', value.Length - i - 1);
					// First throws InvalidOperationException when no entry matches, which any
					// non-digit character in the number leads to.
					currentValue = _simpleDigitClassDictionary.First(d => d.MatchValue == digitMatchValue);
					wordDescription.Add(currentValue);
				}
			}

			// Index 1 appends тысяча, index 0 appends nothing.
			Digit digit = _compositDigitClassDictionary.FirstOrDefault(hd => hd.DigitIndex == digitIndex);
			if (digit != null)
			{
				wordDescription.Add(digit);
			}

			return wordDescription;
		}
	}
}
