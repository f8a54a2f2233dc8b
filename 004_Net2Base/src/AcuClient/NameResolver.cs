/*
 * Maps an input name to a result string from StringTable. The input loses one leading character if
 * it starts with a StringTable prefix, is lowercased, and is hashed with Fnv1aHash.ComputeHash.
 * That hash picks at most one switch case, and the case's candidate string is then compared
 * exactly. Only a hash match plus an equal string returns the paired value; anything else falls
 * through to one shared fallback. Every compared and returned string comes from StringTable, so
 * the table's contents decide the mapping.
 */
using App.Strings;
using System;
namespace AcuClient
{
	public class NameResolver
	{
		/// <summary>
		/// A null extension throws at StartsWith before any lookup; every other path ends in a
		/// StringTable return, either a matched value or the fallback.
		/// </summary>
		public static string ResolveName(string extension)
		{
			// StartsWith with a string argument compares using the current culture, so whether the
			// prefix matches can depend on culture rules.
			if (extension.StartsWith(StringTable.GetString185()))
			{
				// Exactly one character is cut whatever the prefix's length, so the rest of the
				// string, not the prefix length, decides what is hashed.
				extension = extension.Substring(1);
			}
			// ToLower uses the current culture, and the == checks below are ordinal, so c matches
			// a candidate only if that candidate is already in the form ToLower produces.
			string c = extension.ToLower();
			// The hash only narrows the choice to one case label; it cannot decide the result
			// alone because different strings can share a hash.
			uint num = Fnv1aHash.ComputeHash(c);
			// Each case compares c with one candidate and returns its paired value; on a mismatch
			// it breaks to the fallback instead of trying other cases. Trace: if the hash is
			// 843436092 and c equals StringTable.EN(), the result is StringTable.Fb(); the same
			// hash with any other string gives StringTable.fj().
			switch (num)
			{
			case 843436092u:
				if (c == StringTable.EN())
				{
					return StringTable.Fb();
				}
				break;
			case 776472711u:
				if (c == StringTable.En())
				{
					return StringTable.FC();
				}
				break;
			// Distinct candidates can share one result: the cases for EO, Eo and EP all return Fc.
			case 1143273375u:
				if (c == StringTable.EO())
				{
					return StringTable.Fc();
				}
				break;
			case 1704127225u:
				if (c == StringTable.Eo())
				{
					return StringTable.Fc();
				}
				break;
			case 1582198420u:
				if (c == StringTable.EP())
				{
					return StringTable.Fc();
				}
				break;
			case 980363995u:
				if (c == StringTable.Ep())
				{
					return StringTable.FD();
				}
				break;
			case 476447045u:
				if (c == StringTable.EQ())
				{
					return StringTable.Fd();
				}
				break;
			case 509310735u:
				if (c == StringTable.Eq())
				{
					return StringTable.FE();
				}
				break;
			// Ep and ER both return FD though their cases are far apart; case order has no effect
			// because each hash label appears once.
			case 1523243198u:
				if (c == StringTable.ER())
				{
					return StringTable.FD();
				}
				break;
			case 1462489421u:
				if (c == StringTable.Er())
				{
					return StringTable.Fe();
				}
				break;
			case 3103443693u:
				if (c == StringTable.ES())
				{
					return StringTable.FF();
				}
				break;
			case 239552769u:
				if (c == StringTable.Es())
				{
					return StringTable.Ff();
				}
				break;
			case 4081524352u:
				if (c == StringTable.ET())
				{
					return StringTable.FG();
				}
				break;
			case 4165412447u:
				if (c == StringTable.Et())
				{
					return StringTable.Fg();
				}
				break;
			case 3932734293u:
				if (c == StringTable.EU())
				{
					return StringTable.FH();
				}
				break;
			case 803946455u:
				if (c == StringTable.Eu())
				{
					return StringTable.Fh();
				}
				break;
			case 2022754891u:
				if (c == StringTable.EV())
				{
					return StringTable.FI();
				}
				break;
			case 2303553223u:
				if (c == StringTable.Ev())
				{
					return StringTable.Fi();
				}
				break;
			case 3270600603u:
				if (c == StringTable.EW())
				{
					return StringTable.FJ();
				}
				break;
			case 1714084033u:
				if (c == StringTable.Ew())
				{
					return StringTable.Fj();
				}
				break;
			case 126868124u:
				if (c == StringTable.EX())
				{
					return StringTable.FK();
				}
				break;
			// EX and Ex are separate candidates that share the result FK.
			case 3614812112u:
				if (c == StringTable.Ex())
				{
					return StringTable.FK();
				}
				break;
			case 2095122494u:
				if (c == StringTable.EY())
				{
					return StringTable.Fk();
				}
				break;
			case 2296453922u:
				if (c == StringTable.Ey())
				{
					return StringTable.FL();
				}
				break;
			// EZ, Ez and eA form another three-way group, all returning Fl.
			case 1718492083u:
				if (c == StringTable.EZ())
				{
					return StringTable.Fl();
				}
				break;
			case 400737157u:
				if (c == StringTable.Ez())
				{
					return StringTable.Fl();
				}
				break;
			case 3454906002u:
				if (c == StringTable.eA())
				{
					return StringTable.Fl();
				}
				break;
			case 3202323235u:
				if (c == StringTable.ea())
				{
					return StringTable.FM();
				}
				break;
			case 3670499120u:
				if (c == StringTable.eB())
				{
					return StringTable.FM();
				}
				break;
			case 1581212682u:
				if (c == StringTable.eb())
				{
					return StringTable.Fm();
				}
				break;
			case 916562499u:
				if (c == StringTable.eC())
				{
					return StringTable.FN();
				}
				break;
			case 1527457433u:
				if (c == StringTable.ec())
				{
					return StringTable.Fn();
				}
				break;
			case 3280944101u:
				if (c == StringTable.eD())
				{
					return StringTable.Fn();
				}
				break;
			case 1719319908u:
				if (c == StringTable.ed())
				{
					return StringTable.Fn();
				}
				break;
			case 2625189937u:
				if (c == StringTable.eE())
				{
					return StringTable.FO();
				}
				break;
			case 2308861280u:
				if (c == StringTable.ee())
				{
					return StringTable.FO();
				}
				break;
			case 1731078420u:
				if (c == StringTable.eF())
				{
					return StringTable.Fo();
				}
				break;
			case 2575729066u:
				if (c == StringTable.ef())
				{
					return StringTable.FP();
				}
				break;
			case 3242245338u:
				if (c == StringTable.eG())
				{
					return StringTable.Fp();
				}
				break;
			case 3225467719u:
				if (c == StringTable.eg())
				{
					return StringTable.FQ();
				}
				break;
			case 3175134862u:
				if (c == StringTable.eH())
				{
					return StringTable.Fq();
				}
				break;
			case 3464978266u:
				if (c == StringTable.eh())
				{
					return StringTable.FR();
				}
				break;
			case 3392993646u:
				if (c == StringTable.eI())
				{
					return StringTable.FR();
				}
				break;
			case 3174884599u:
				if (c == StringTable.ei())
				{
					return StringTable.Fr();
				}
				break;
			case 3007108409u:
				if (c == StringTable.eJ())
				{
					return StringTable.FS();
				}
				break;
			case 3407358504u:
				if (c == StringTable.ej())
				{
					return StringTable.Fs();
				}
				break;
			case 1748353692u:
				if (c == StringTable.eK())
				{
					return StringTable.FT();
				}
				break;
			case 1306050262u:
				if (c == StringTable.ek())
				{
					return StringTable.Ft();
				}
				break;
			case 1766705429u:
				if (c == StringTable.eL())
				{
					return StringTable.FU();
				}
				break;
			case 1736401595u:
				if (c == StringTable.el())
				{
					return StringTable.Fu();
				}
				break;
			case 2961733881u:
				if (c == StringTable.eM())
				{
					return StringTable.FV();
				}
				break;
			case 1191122858u:
				if (c == StringTable.em())
				{
					return StringTable.Fv();
				}
				break;
			case 1154463311u:
				if (c == StringTable.eN())
				{
					return StringTable.FW();
				}
				break;
			case 1062342494u:
				if (c == StringTable.en())
				{
					return StringTable.Fw();
				}
				break;
			case 3880226465u:
				if (c == StringTable.eO())
				{
					return StringTable.FX();
				}
				break;
			case 3360267371u:
				if (c == StringTable.eo())
				{
					return StringTable.Fx();
				}
				break;
			case 2834777980u:
				if (c == StringTable.eP())
				{
					return StringTable.FY();
				}
				break;
			case 2393440517u:
				if (c == StringTable.ep())
				{
					return StringTable.Fy();
				}
				break;
			case 3305831240u:
				if (c == StringTable.eQ())
				{
					return StringTable.FZ();
				}
				break;
			case 1581869418u:
				if (c == StringTable.eq())
				{
					return StringTable.FZ();
				}
				break;
			case 1178947184u:
				if (c == StringTable.eR())
				{
					return StringTable.Fz();
				}
				break;
			case 3073063145u:
				if (c == StringTable.er())
				{
					return StringTable.fA();
				}
				break;
			case 2152920990u:
				if (c == StringTable.eS())
				{
					return StringTable.fa();
				}
				break;
			case 2174389259u:
				if (c == StringTable.es())
				{
					return StringTable.fB();
				}
				break;
			// es and eT both return fB.
			case 2653689704u:
				if (c == StringTable.eT())
				{
					return StringTable.fB();
				}
				break;
			case 334318229u:
				if (c == StringTable.et())
				{
					return StringTable.fb();
				}
				break;
			// This compares against eU(), a different member from the EU() checked earlier, so the
			// two entries are independent.
			case 333626681u:
				if (c == StringTable.eU())
				{
					return StringTable.fC();
				}
				break;
			case 3821301200u:
				if (c == StringTable.eu())
				{
					return StringTable.fc();
				}
				break;
			case 4022632628u:
				if (c == StringTable.eV())
				{
					return StringTable.fD();
				}
				break;
			case 3569636915u:
				if (c == StringTable.ev())
				{
					return StringTable.fd();
				}
				break;
			case 1489660531u:
				if (c == StringTable.eW())
				{
					return StringTable.fE();
				}
				break;
			case 128271443u:
				if (c == StringTable.ew())
				{
					return StringTable.fe();
				}
				break;
			case 245745850u:
				if (c == StringTable.eX())
				{
					return StringTable.fF();
				}
				break;
			case 3178397606u:
				if (c == StringTable.ex())
				{
					return StringTable.ff();
				}
				break;
			case 423578234u:
				if (c == StringTable.eY())
				{
					return StringTable.fG();
				}
				break;
			case 3664801462u:
				if (c == StringTable.ey())
				{
					return StringTable.fg();
				}
				break;
			case 3666081390u:
				if (c == StringTable.eZ())
				{
					return StringTable.fH();
				}
				break;
			case 2877453236u:
				if (c == StringTable.ez())
				{
					return StringTable.fh();
				}
				break;
			case 378635357u:
				if (c == StringTable.FA())
				{
					return StringTable.fI();
				}
				break;
			case 3566279799u:
				if (c == StringTable.Fa())
				{
					return StringTable.fi();
				}
				break;
			// Last case; a hash not listed skips the switch entirely.
			case 1441101156u:
				if (c == StringTable.FB())
				{
					return StringTable.fJ();
				}
				break;
			}
			// Fallback for any input whose hash has no case or whose string differs from that
			// case's candidate, so unrecognized names reach a return instead of throwing here.
			return StringTable.fj();
		}
	}
}
