/*
 * Cross-checks and times number types that hold a value as a double mantissa num times 10 to the
 * power zeroKETA. gameStart draws one random list of operation codes and operands, then replays it
 * on a plain double, on intGALBETIA and on intGALBETIA2, logging every step as text. It then times
 * a thousand replays of each and writes the results and timings to L.sde.text. intGALBETIA keeps
 * the integer part of num at most 15 digits by moving digits between num and zeroKETA after an
 * add, subtract or multiply, and reads powers of ten from its own static pow10 table. intGALBETIA3
 * uses the same scheme with 12 digits plus a sumKETA total, and renormalizes only when num leaves
 * its current digit range.
 */
using UnityEngine;


/// <summary>
/// Runs the same random operation list on plain doubles, intGALBETIA and intGALBETIA2, and writes each step,
/// the final results and the timings to L.sde.text and the log.
/// </summary>
public class TESTintGALBETIA : MonoBehaviour
{
    intGALBETIA2 min = new intGALBETIA2();
    intGALBETIA2 max = new intGALBETIA2();

    public TESTintGALBETIA()
    {
    }

    /// <summary>
    /// The j loop makes a single pass, and the operation list is drawn anew on every call, so
    /// results and timings differ from call to call. The three step logs are declared outside that
    /// loop and are printed only at the very end, after the timings have been written.
    /// </summary>
    public void gameStart()
    {
        // count is how many times each timed replay repeats. kaisuu is the number of steps in one
        // replay and may be cut short below.
        int count = 1000;
        int kaisuu = 100;

        // debuglimit starts equal to kaisuu and bounds every timing loop, so those loops run only
        // the steps the plain double finished without NaN or Infinity.
        int debuglimit = kaisuu;

        string deb_n = string.Empty;
        string deb_intGALBETIA = string.Empty;
        string deb_intGALBETIA2 = string.Empty;


        for (int j = 0; j < 1; j++)
        {

            int[] ckeisan = new int[kaisuu];
            double[] cmes = new double[kaisuu];

            for (int i = 0; i < kaisuu; i++)
            {

                // Random.Range with int arguments excludes the upper bound, so the codes are 0 to
                // 12. Codes 0-2 add cmes (3 in 13), 3-6 multiply by cmes, 7-8 double the value,
                // 9-10 add startValue and 11-12 subtract startValue.
                ckeisan[i] = (int)Random.Range(0, 13);
                if (ckeisan[i] <= 2)
                {
                    // The int overload excludes 10042300, so add operands run from -100 * 10450 =
                    // -1045000 up to 10042299 * 10450, about 1.05e11, and a few of them are
                    // negative.
                    cmes[i] = (double)Random.Range(-100, 10042300) * 10450;
                }
                else if (ckeisan[i] == 3)
                {
                    // Codes 3 and 4 always multiply by one of these two fixed factors below 1, so
                    // they pull the value down and drive the paths that move zeros from zeroKETA
                    // back into num.
                    cmes[i] = 0.000000000054337465082987535;
                }
                else if (ckeisan[i] == 4)
                {
                    cmes[i] = 0.000012310047168284655;
                }
                else if (Random.Range(0f, 1f) < 0.9f)
                {
                    // Codes 5 to 12 reach this branch or the next one; with 90% chance the operand
                    // is a multiple of 112400 up to about 1.2e14. Only codes 5 and 6 multiply by
                    // it, because codes 7 to 12 never read cmes.
                    cmes[i] = (double)Random.Range(0, 1066423000) * 112400;
                }
                else
                {
                    // The float overload of Random.Range includes both ends, so this factor lies
                    // from 0.01 to 0.1 and shrinks the value when code 5 or 6 uses it.
                    cmes[i] = Random.Range(0.01f, 0.1f);
                }
            }

            double ans_double = 0;

            // The int overload of Random.Range gives 0 to 99, so startValue is a multiple of 100
            // from 0 to 9900. It is the fixed step for codes 9 to 12 in every loop.
            double startValue = Random.Range(0, 100) * 100;

            // inttkstart holds startValue as an intGALBETIA, so codes 9 to 12 go through
            // plu(intGALBETIA) and minus(intGALBETIA) rather than plu(double). Because startValue
            // is at most 9900, set leaves its zeroKETA at 0.
            intGALBETIA inttk = new intGALBETIA();
            intGALBETIA inttkstart = new intGALBETIA();
            inttkstart.set(startValue);


            // This is the same object pair for intGALBETIA2, fed the same startValue.
            intGALBETIA2 inttk2 = new intGALBETIA2();
            intGALBETIA2 inttk2start = new intGALBETIA2();
            inttk2start.set(startValue);


            intGALBETIA4 inttk4 = new intGALBETIA4();
            intGALBETIA4 inttk4start = new intGALBETIA4();
            inttk4start.set(startValue);

            string log = string.Empty;


            log += " --------------------正常計算確認\n";
            // All three replays start from 1, so their final values and step logs line up step for
            // step with deb_n.
            ans_double = 1;
            for (int i = 0; i < kaisuu; i++)
            {

                if (ckeisan[i] <= 2)
                {
                    deb_n += ans_double + "+" + cmes[i] + "=";
                    ans_double += cmes[i];
                    deb_n += ans_double + "\n";

                }
                else if (ckeisan[i] <= 6)
                {
                    deb_n += ans_double + "*" + cmes[i] + "=";
                    ans_double *= cmes[i];
                    deb_n += ans_double + "\n";
                }
                else if (ckeisan[i] <= 8)
                {
                    deb_n += ans_double + "+" + ans_double + "=";
                    ans_double += ans_double;
                    deb_n += ans_double + "\n";
                }

                else if (ckeisan[i] <= 10)
                {
                    deb_n += ans_double + "+" + startValue + "=";
                    ans_double += startValue;
                    deb_n += ans_double + "\n";
                }
                else
                {
                    deb_n += ans_double + "-" + startValue + "=";
                    ans_double -= startValue;
                    deb_n += ans_double + "\n";
                }


                // When the double becomes NaN or Infinity at step i, kaisuu becomes i + 1, so both
                // object replays below still run the failing step. debuglimit becomes i, so the
                // timing loops stop before that step. Overflow at i = 40 gives kaisuu = 41 and
                // debuglimit = 40.
                if (double.IsNaN(ans_double) || double.IsInfinity(ans_double))
                {
                    print(i + " Aaaaaaaaaa");
                    kaisuu = i + 1;
                    debuglimit = i;
                    break;
                }


            }
            print(ans_double + " " + (ans_double == double.NaN) + " " + double.IsNaN(ans_double));
            log += ans_double + " \n\n";

            // This text stays visible only until log is assigned to L.sde.text after the
            // intGALBETIA2 replay.
            L.sde.text = "bbbddd " + System.Math.Log10(0) + " " + System.Math.Log10(0.1) + " " + System.Math.Log10(0.9) + " " + System.Math.Log10(1);

            // The object starts from 1 to match ans_double. The timing loop reuses inttk and calls
            // set(1) again on each repetition.
            inttk.set(1);

            for (int i = 0; i < kaisuu; i++)
            {

                if (ckeisan[i] <= 2)
                {
                    // gettraceR is read before and after each operation, so each line shows the
                    // operand and the result as integer strings that can be set beside the same
                    // line of deb_n.
                    deb_intGALBETIA += inttk.gettraceR() + "+" + cmes[i] + "=";
                    inttk.plu(cmes[i]);
                    deb_intGALBETIA += inttk.gettraceR() + "\n";

                }
                else if (ckeisan[i] <= 6)
                {
                    deb_intGALBETIA += inttk.gettraceR() + "*" + cmes[i] + "=";
                    inttk.kakeru(cmes[i]);
                    deb_intGALBETIA += inttk.gettraceR() + "\n";
                }
                else if (ckeisan[i] <= 8)
                {
                    // Both operands are read before the call, and plu(intGALBETIA) copies p.num into a
                    // local before it changes num. Adding the object to itself therefore doubles
                    // it.
                    deb_intGALBETIA += inttk.gettraceR() + "+" + inttk.gettraceR() + "=";
                    inttk.plu(inttk);
                    deb_intGALBETIA += inttk.gettraceR() + "\n";
                }

                else if (ckeisan[i] <= 10)
                {
                    deb_intGALBETIA += inttk.gettraceR() + "+" + inttkstart.gettraceR() + "=";
                    inttk.plu(inttkstart);
                    deb_intGALBETIA += inttk.gettraceR() + "\n";
                }
                else
                {
                    deb_intGALBETIA += inttk.gettraceR() + "-" + inttkstart.gettraceR() + "=";
                    inttk.minus(inttkstart);
                    deb_intGALBETIA += inttk.gettraceR() + "\n";
                }


            }
            // gettrace adds the raw num and zeroKETA to the integer string, which shows how the
            // final value is split between mantissa and zeros.
            print(inttk.gettrace());
            log += inttk.gettrace() + " \n\n";

            inttk2.set(1);
            for (int i = 0; i < kaisuu; i++)
            {

                if (ckeisan[i] <= 2)
                {
                    deb_intGALBETIA2 += inttk2.gettraceR() + "+" + cmes[i] + "=";
                    inttk2.plu(cmes[i]);
                    deb_intGALBETIA2 += inttk2.gettraceR() + "\n";

                }
                else if (ckeisan[i] <= 6)
                {
                    deb_intGALBETIA2 += inttk2.gettraceR() + "*" + cmes[i] + "=";
                    inttk2.kakeru(cmes[i]);
                    deb_intGALBETIA2 += inttk2.gettraceR() + "\n";
                }
                else if (ckeisan[i] <= 8)
                {
                    deb_intGALBETIA2 += inttk2.gettraceR() + "+" + inttk2.gettraceR() + "=";
                    inttk2.plu(inttk2);
                    deb_intGALBETIA2 += inttk2.gettraceR() + "\n";
                }

                else if (ckeisan[i] <= 10)
                {
                    deb_intGALBETIA2 += inttk2.gettraceR() + "+" + inttk2start.gettraceR() + "=";
                    inttk2.plu(inttk2start);
                    deb_intGALBETIA2 += inttk2.gettraceR() + "\n";
                }
                else
                {
                    deb_intGALBETIA2 += inttk2.gettraceR() + "-" + inttk2start.gettraceR() + "=";
                    inttk2.minus(inttk2start);
                    deb_intGALBETIA2 += inttk2.gettraceR() + "\n";
                }


            }
            print(inttk2.gettrace());
            log += inttk2.gettrace() + " \n\n";

            // This is the first point where the results reach L.sde.text. It is assigned again
            // after each parse and after the timings, so the display keeps following log.
            L.sde.text = log;



            // Each += completes only after double.Parse returns. If a parse throws, log keeps the
            // lines written so far, and the empty catch lets the timing part still run.
            try
            {
                log += "0 " + ans_double + " \n";
                L.sde.text = log;
                log += "1 " + double.Parse(inttk.gettraceR()) + " \n";
                L.sde.text = log;
                log += "2 " + double.Parse(inttk2.gettraceR()) + " \n";
                L.sde.text = log;
            }
            catch
            {
            }

            log += " --------------------時間計測\n";

            //1000回繰り返す、途中でオーバーフローでもエラーは無し
            float time;
            // Time.realtimeSinceStartup is wall-clock seconds as a float. The difference before
            // and after each block is the elapsed time for count replays.
            time = Time.realtimeSinceStartup;
            for (int l = 0; l < count; l++)
            {
                ans_double = 1;
                // The loop is bounded by debuglimit, not kaisuu, so no timed step reaches the
                // operation that overflowed the double.
                for (int i = 0; i < debuglimit; i++)
                {
                    if (ckeisan[i] <= 2)
                    {
                        ans_double += cmes[i];
                    }
                    else if (ckeisan[i] <= 6)
                    {
                        ans_double *= cmes[i];
                    }
                    else if (ckeisan[i] <= 8)
                    {
                        ans_double += ans_double;
                    }
                    else if (ckeisan[i] <= 10)
                    {
                        ans_double += startValue;
                    }
                    else
                    {
                        ans_double -= startValue;
                    }
                }
            }
            time = Time.realtimeSinceStartup - time;
            // Label 0 is the plain double, 1 is intGALBETIA and 2 is intGALBETIA2, each given in
            // seconds with five decimals.
            log += "0:" + time.ToString("0.00000") + "\n";

            time = Time.realtimeSinceStartup;
            for (int l = 0; l < count; l++)
            {
                // Each repetition resets the value to 1, so all count repetitions do the same
                // work, and the cost of set is included in the time.
                inttk.set(1);
                for (int i = 0; i < debuglimit; i++)
                {
                    if (ckeisan[i] <= 2)
                    {
                        inttk.plu(cmes[i]);
                    }
                    else if (ckeisan[i] <= 6)
                    {
                        inttk.kakeru(cmes[i]);
                    }
                    else if (ckeisan[i] <= 8)
                    {
                        inttk.plu(inttk);
                    }
                    else if (ckeisan[i] <= 10)
                    {
                        inttk.plu(inttkstart);
                    }
                    else
                    {
                        inttk.minus(inttkstart);
                    }
                }
            }
            time = Time.realtimeSinceStartup - time;
            log += "1:" + time.ToString("0.00000") + "\n";

            time = Time.realtimeSinceStartup;
            for (int l = 0; l < count; l++)
            {
                // These loops leave inttk2 holding the result of the last repetition. The step log
                // for inttk2 was already built above, so this reuse does not change it.
                inttk2.set(1);
                for (int i = 0; i < debuglimit; i++)
                {
                    if (ckeisan[i] <= 2)
                    {
                        inttk2.plu(cmes[i]);
                    }
                    else if (ckeisan[i] <= 6)
                    {
                        inttk2.kakeru(cmes[i]);
                    }
                    else if (ckeisan[i] <= 8)
                    {
                        inttk2.plu(inttk2);
                    }
                    else if (ckeisan[i] <= 10)
                    {
                        inttk2.plu(inttk2start);
                    }
                    else
                    {
                        inttk2.minus(inttk2start);
                    }
                }

            }
            time = Time.realtimeSinceStartup - time;
            log += "2:" + time.ToString("0.00000") + "\n";


            // The a0, a1 and a2 timings repeat the runs above and add one L.Tani call per
            // repetition, so they include its cost for a double, for getD() and for the intGALBETIA2
            // object.
            time = Time.realtimeSinceStartup;
            for (int l = 0; l < count; l++)
            {
                ans_double = 1;
                for (int i = 0; i < debuglimit; i++)
                {
                    if (ckeisan[i] <= 2)
                    {
                        ans_double += cmes[i];
                    }
                    else if (ckeisan[i] <= 6)
                    {
                        ans_double *= cmes[i];
                    }
                    else if (ckeisan[i] <= 8)
                    {
                        ans_double += ans_double;
                    }
                    else if (ckeisan[i] <= 10)
                    {
                        ans_double += startValue;
                    }
                    else
                    {
                        ans_double -= startValue;
                    }
                }
                L.Tani(ans_double);
            }
            time = Time.realtimeSinceStartup - time;
            log += "a0:" + time.ToString("0.00000") + "\n";

            time = Time.realtimeSinceStartup;
            for (int l = 0; l < count; l++)
            {
                inttk2.set(1);
                for (int i = 0; i < debuglimit; i++)
                {
                    if (ckeisan[i] <= 2)
                    {
                        inttk2.plu(cmes[i]);
                    }
                    else if (ckeisan[i] <= 6)
                    {
                        inttk2.kakeru(cmes[i]);
                    }
                    else if (ckeisan[i] <= 8)
                    {
                        inttk2.plu(inttk2);
                    }
                    else if (ckeisan[i] <= 10)
                    {
                        inttk2.plu(inttk2start);
                    }
                    else
                    {
                        inttk2.minus(inttk2start);
                    }
                }
                L.Tani(inttk2.getD());
            }
            time = Time.realtimeSinceStartup - time;
            log += "a1:" + time.ToString("0.00000") + "\n";

            time = Time.realtimeSinceStartup;
            for (int l = 0; l < count; l++)
            {
                inttk2.set(1);
                for (int i = 0; i < debuglimit; i++)
                {
                    if (ckeisan[i] <= 2)
                    {
                        inttk2.plu(cmes[i]);
                    }
                    else if (ckeisan[i] <= 6)
                    {
                        inttk2.kakeru(cmes[i]);
                    }
                    else if (ckeisan[i] <= 8)
                    {
                        inttk2.plu(inttk2);
                    }
                    else if (ckeisan[i] <= 10)
                    {
                        inttk2.plu(inttk2start);
                    }
                    else
                    {
                        inttk2.minus(inttk2start);
                    }
                }
                L.Tani(inttk2);
            }
            time = Time.realtimeSinceStartup - time;
            log += "a2:" + time.ToString("0.00000") + "\n";
            log += " --------------------\n";
            L.sde.text = log;

            // deb_n, deb_intGALBETIA and deb_intGALBETIA2 each hold one line per replayed step, in
            // the form a, operator, b, "=", result.
            print(deb_n);
            print(deb_intGALBETIA);
            print(deb_intGALBETIA2);

        }

        print("----------------------------------");
        print("---------------");
    }
    public void Update()
    {

    }
}

/// <summary>
/// Holds a value as num times 10 to the power zeroKETA. After an operation, digits beyond 15 in the
/// integer part of num move into zeroKETA, and when num shrinks, zeros move back out of zeroKETA
/// into num. Digit counts come from Log10 and assume num is not negative.
/// </summary>
public class intGALBETIA
{

    /// <summary>
    /// This is the mantissa. Once normalized with zeroKETA above 0, its integer part has at most 15
    /// digits; when zeroKETA is 0 it may also carry a fraction.
    /// </summary>
    public double num;
    /// <summary>
    /// This counts the zeros appended after the integer part of num. It is reset to 0 whenever num
    /// becomes 0.
    /// </summary>
    public int zeroKETA;
    /// <summary>
    /// This is the target digit count for the integer part of num; digits beyond it are shifted
    /// into zeroKETA.
    /// </summary>
    private int activeLimit = 15;
    /// <summary>
    /// This is the exponent gap, in digits, beyond which plu(intGALBETIA) and minus(intGALBETIA)
    /// stop aligning the operands.
    /// </summary>
    private int keisanLimit = 50;
    public intGALBETIA()
    {
    }
    /// <summary>
    /// The table is built once when the class is first used. Every rescale reads 10 to the power k
    /// from it instead of calling Math.Pow.
    /// </summary>
    public static double[] pow10 = setpow10();

    public static double[] setpow10()
    {
        // The table has 300 entries, so only exponents 0 to 299 are available, and 1e299 still
        // fits in a double.
        double[] a = new double[300];
        a[0] = 1;
        for (int i = 1; i < 300; i++)
        {
            a[i] = a[i - 1] * 10;
        }
        return a;
    }

    /// <summary>
    /// Stores p and shifts any integer digits beyond 15 into zeroKETA. For p = 1e20, n = 21 and
    /// upLength = 6, so num = 1e14 and zeroKETA = 6. It never moves digits the other way, and it
    /// replaces any earlier value.
    /// </summary>
    public void set(double p)
    {
        num = p;


        // The cast truncates Log10 toward zero: num = 123 gives 2.09, so n = 3, and a value above
        // 0.1 and below 1 gives n = 1. A zero value skips Log10 and gives n = 0.
        int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
        zeroKETA = 0;
        int upLength = n - activeLimit;
        if (upLength > 0)
        {
            zeroKETA = upLength;
            num = num / pow10[zeroKETA];
        }
    }
    /// <summary>
    /// p is divided by 10 to the power zeroKETA so that it lands on the same scale as num. With
    /// zeroKETA = 3, adding p = 2500 adds 2.5 to num. Digits of p below that place survive only as
    /// a fraction of num.
    /// </summary>
    public void plu(double p) //正数専用
    {

        // pow10 has only 300 entries, so indexing it with a zeroKETA of 300 or more would fail. A
        // value that kakeru has pushed that far ignores every plu(double) call.
        if (zeroKETA >= 300) //このポイントはうざいが、掛け算でオーバーフローする事があるので
        {
            return;
        }

        p /= pow10[zeroKETA];
        num += p;

        // n is the digit count of the integer part of num, and s adds zeroKETA to give the digit
        // count of the whole value.
        int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
        int s = n + zeroKETA;
        // Only this branch grows zeroKETA. With n = 17, upLength = 2, so num is divided by 100 and
        // zeroKETA rises by 2. With n = 15 exactly, upLength is 0 and nothing changes.
        if (n >= activeLimit)//整数部分が長い
        {
            //これは接頭するだけ
            int upLength = n - activeLimit;
            if (upLength >= 0)
            {
                num = num / pow10[upLength];
                zeroKETA += upLength;
            }

        }
        else//整数部分が短いからここからが長いかも
        {
            // num has fewer than 15 digits, so zeros are folded back into num until the total
            // returns to 15 or zeroKETA reaches 0. For num = 100 and zeroKETA = 20: s = 23,
            // overKETA = 8, downLength = 12. The result is num = 1e14 and zeroKETA = 8.
            if (zeroKETA > 0)
            {
                int overKETA = s - activeLimit;
                if (overKETA < 0)//欲求よりも合計が短い
                {
                    overKETA = 0;
                }
                int downLength = zeroKETA - overKETA;
                if (downLength > 0) //いつものやつ
                {
                    num = num * pow10[downLength];
                }
                zeroKETA -= downLength;
            }

        }

        // A zero value is always stored with zeroKETA 0, so later adds are not scaled by a
        // leftover exponent.
        if (num == 0)
        {
            zeroKETA = 0;
        }

    }
    /// <summary>
    /// p is rescaled to this object's exponent before the add. If p is more than keisanLimit (50)
    /// digits smaller, the call returns without changing anything; if more than 50 digits larger, p
    /// replaces this value.
    /// </summary>
    public void plu(intGALBETIA p)
    {

        double ps = p.num;

        // keta is how many more zeros p has than this value, and ps is rescaled to this value's
        // exponent. With num = 5e14 and zeroKETA = 2, and p = 3e14 with zeroKETA = 4: keta = 2, ps
        // = 3e16, num = 3.05e16 and n = 17, which normalizes to num = 3.05e14 and zeroKETA = 4.
        int keta = p.zeroKETA - zeroKETA;
        if (keta >= 0)
        {
            if (keta > keisanLimit)
            {
                // p exceeds this value by more than keisanLimit digits, so this value is discarded
                // and p's two fields are copied in.
                num = p.num;
                zeroKETA = p.zeroKETA;
                return;
            }
            ps *= pow10[keta];
        }
        else
        {
            if (keta < -keisanLimit)
            {
                return;
            }
            // For a negative keta, p has fewer zeros, so ps is divided instead. Its digits below
            // the integer place stay as a fraction of num.
            ps /= pow10[-keta];
        }
        num += ps;

        int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
        int s = n + zeroKETA;
        if (n >= activeLimit)//整数部分が長い
        {
            //これは接頭するだけ
            int upLength = n - activeLimit;
            if (upLength >= 0)
            {
                num = num / pow10[upLength];
                zeroKETA += upLength;
            }

        }
        else//整数部分が短いからここからが長いかも
        {
            if (zeroKETA > 0)
            {
                int overKETA = s - activeLimit;
                if (overKETA < 0)//欲求よりも合計が短い
                {
                    overKETA = 0;
                }
                int downLength = zeroKETA - overKETA;
                if (downLength > 0) //いつものやつ
                {
                    num = num * pow10[downLength];
                }
                zeroKETA -= downLength;
            }
        }

        if (num == 0)
        {
            zeroKETA = 0;
        }

    }
    /// <summary>
    /// Uses the same alignment and the same 50-digit cut-off as plu(intGALBETIA), then subtracts and
    /// normalizes the result the same way.
    /// </summary>
    public void minus(intGALBETIA p)
    {
        double ps = p.num;
        int keta = p.zeroKETA - zeroKETA;
        if (keta >= 0)
        {
            if (keta > keisanLimit)
            {
                // Here a p more than keisanLimit digits larger makes the call return and leave
                // this value unchanged, whereas plu(intGALBETIA) copies p in that case.
                return;
            }
            ps *= pow10[keta];
        }
        else
        {
            if (keta < -keisanLimit)
            {
                return;
            }
            ps /= pow10[-keta];
        }
        num -= ps;


        int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
        int s = n + zeroKETA;
        if (n >= activeLimit)//整数部分が長い
        {
            //これは接頭するだけ
            int upLength = n - activeLimit;
            if (upLength >= 0)
            {
                num = num / pow10[upLength];
                zeroKETA += upLength;
            }

        }
        else//整数部分が短いからここからが長いかも
        {
            if (zeroKETA > 0)
            {
                int overKETA = s - activeLimit;
                if (overKETA < 0)//欲求よりも合計が短い
                {
                    overKETA = 0;
                }
                int downLength = zeroKETA - overKETA;
                if (downLength > 0) //いつものやつ
                {
                    num = num * pow10[downLength];
                }
                zeroKETA -= downLength;
            }
        }

        if (num == 0)
        {
            zeroKETA = 0;
        }

    }
    /// <summary>
    /// Only num is multiplied; zeroKETA changes only during the normalization below. For num =
    /// 1e14, zeroKETA = 3 and m = 1.231e-5: num = 1.231e9, n = 10, s = 13, overKETA = 0 and
    /// downLength = 3, giving num = 1.231e12 and zeroKETA = 0.
    /// </summary>
    public void kakeru(double m)
    {
        num *= m;

        int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
        int s = n + zeroKETA;
        // With m up to about 1.2e14, n can jump well past 15 in one call, and zeroKETA grows by n
        // - 15 at once. Over repeated calls it can reach 300 or more.
        if (n >= activeLimit)//整数部分が長い
        {
            //これは接頭するだけ
            int upLength = n - activeLimit;
            if (upLength >= 0)
            {
                num = num / pow10[upLength];
                zeroKETA += upLength;
            }

        }
        else//整数部分が短いからここからが長いかも
        {
            if (zeroKETA > 0)
            {
                int overKETA = s - activeLimit;
                if (overKETA < 0)//欲求よりも合計が短い
                {
                    overKETA = 0;
                }
                int downLength = zeroKETA - overKETA;
                if (downLength > 0) //いつものやつ
                {
                    num = num * pow10[downLength];
                }
                zeroKETA -= downLength;
            }
        }

        if (num == 0)
        {
            zeroKETA = 0;
        }

    }

    /// <summary>
    /// These are logging helpers: the double forms log Math.Floor of the argument, and the string
    /// form logs the string as is.
    /// </summary>
    public void trace(double s)
    {
        Debug.Log(System.Math.Floor(s));
    }
    public void trace(double ss, string s)
    {
        Debug.Log(System.Math.Floor(ss) + s);
    }
    public void trace(string s)
    {
        Debug.Log(s);
    }
    /// <summary>
    /// Logs the same text that gettrace returns: raw num, zeroKETA, and the integer string after
    /// "R:".
    /// </summary>
    public void trace()
    {
        // Math.Floor drops the fraction, then one "0" is appended for each unit of zeroKETA, so
        // the string grows with zeroKETA.
        string s = System.Math.Floor(num) + ("");
        for (int i = 0; i < zeroKETA; i++)
        {
            s += "0";
        }
        trace(num + " zero:" + zeroKETA + "| R:" + s);
    }
    /// <summary>
    /// TestintGALBETIA prints this text and writes it to its log as the final value.
    /// </summary>
    public string gettrace()
    {
        string s = System.Math.Floor(num) + ("");
        for (int i = 0; i < zeroKETA; i++)
        {
            s += "0";
        }
        return num + " zero:" + zeroKETA + "| R:" + s;
    }
    /// <summary>
    /// Logs only the integer string, the same one gettraceR returns.
    /// </summary>
    public void traceR()
    {
        string s = System.Math.Floor(num) + ("");
        for (int i = 0; i < zeroKETA; i++)
        {
            s += "0";
        }
        trace(s);
    }
    /// <summary>
    /// Drops the fraction of num and then appends zeroKETA zeros. num = 123.7 with zeroKETA = 2
    /// gives "12300". TESTintGALBETIA parses this string back into a double.
    /// </summary>
    public string gettraceR()
    {
        string s = System.Math.Floor(num) + ("");
        for (int i = 0; i < zeroKETA; i++)
        {
            s += "0";
        }
        return s;
    }


}






/// <summary>
/// Like intGALBETIA, but with a 12-digit mantissa. It also tracks sumKETA, the total digit count, so
/// that it can skip renormalizing while num keeps the same number of digits.
/// </summary>
public class intGALBETIA3
{
    /// <summary>
    /// This is the mantissa; once normalized, its integer part has at most 12 digits.
    /// </summary>
    public double num;
    public int zeroKETA;
    /// <summary>
    /// This is the digit count of the whole value: digits of num plus zeroKETA. sumKETA - zeroKETA
    /// is therefore how many integer digits num had at the last renormalization, and the range
    /// tests compare num against powers of ten built from that count.
    /// </summary>
    public int sumKETA;
    /// <summary>
    /// This is the 12-digit target for num, three fewer than intGALBETIA uses.
    /// </summary>
    private int activeLimit = 12;
    private double makeActiveLine = System.Math.Log10(11);
    /// <summary>
    /// This is the same 300-entry table of 10 to the power k, built separately for this class.
    /// </summary>
    public static double[] pow10 = setpow10();

    public static double[] setpow10()
    {
        double[] a = new double[300];
        a[0] = 1;
        for (int i = 1; i < 300; i++)
        {
            a[i] = a[i - 1] * 10;
        }
        return a;
    }

    public intGALBETIA3()
    {

    }
    /// <summary>
    /// For p = 1e20, sumKETA = 21 and upLength = 9, so num = 1e11 and zeroKETA = 9. sumKETA is
    /// recorded here for the range tests of later operations.
    /// </summary>
    public void set(double p)
    {
        num = p;

        sumKETA = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;

        zeroKETA = 0;
        int upLength = sumKETA - activeLimit;
        if (upLength > 0)
        {
            zeroKETA = upLength;
            num = num / pow10[zeroKETA];
        }
    }
    /// <summary>
    /// Scales p to this value's exponent as intGALBETIA.plu(double) does, then renormalizes only if
    /// the digit count of num changed.
    /// </summary>
    public void plu(double p)//算数を含む（小さい数値）
    {
        p /= pow10[zeroKETA];
        num += p;

        // d = sumKETA - zeroKETA is the last digit count of num. If num is at or above 10 to the
        // power d it has gained digits; if it is below 10 to the power d - 1 it has lost them; in
        // between, nothing is recomputed. The < 0 tests come first so a negative index never
        // reaches pow10. For num = 9e11, zeroKETA = 0 and sumKETA = 12, adding 2e11 gives 1.1e12,
        // which is at least 1e12, so n = 13, num = 1.1e11, zeroKETA = 1 and sumKETA = 13.
        if ((sumKETA - zeroKETA < 0) || (num >= pow10[sumKETA - zeroKETA]))
        {
            int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
            int s = n + zeroKETA;
            if (n >= activeLimit)//整数部分が長い
            {
                //これは接頭するだけ
                int upLength = n - activeLimit;
                if (upLength >= 0)
                {
                    num = num / pow10[upLength];
                    zeroKETA += upLength;
                }
            }
            // s is counted before the shift, and it still equals the digits of num plus the new
            // zeroKETA.
            sumKETA = s;
        }
        else if ((sumKETA - zeroKETA - 1 < 0) || (num < pow10[sumKETA - zeroKETA - 1]))//0が増えずに同じ数値が延長されることは無い
        {
            // The digit count fell, so zeros move from zeroKETA back into num until the total
            // reaches 12 digits or zeroKETA reaches 0. A worked case is at kakeru.
            int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
            int s = n + zeroKETA;
            int overKETA = s - activeLimit;
            if (overKETA < 0)//欲求よりも合計が短い
            {
                overKETA = 0;
            }
            int downLength = zeroKETA - overKETA;
            if (downLength >= 1) //いつものやつ
            {
                num = num * pow10[downLength];
            }
            // zeroKETA - downLength equals overKETA, so this is the same update that intGALBETIA
            // writes as a subtraction.
            zeroKETA = overKETA;
            sumKETA = s;
        }

    }
    /// <summary>
    /// Aligns p by the difference in exponents. Unlike intGALBETIA, there is no 50-digit cut-off, and
    /// the result is renormalized with the same range test as plu(double).
    /// </summary>
    public void plu(intGALBETIA2 p)//算数を含む（万物）
    {

        double ps = p.num;

        // Any exponent gap is applied through pow10 with no keisanLimit cut-off, so keta has to
        // stay from -299 to 299 for the lookup.
        int keta = p.zeroKETA - zeroKETA;
        if (keta >= 0)
        {
            ps *= pow10[keta];
        }
        else
        {
            ps /= pow10[-keta];
        }
        num += ps;


        if ((sumKETA - zeroKETA < 0) || (num >= pow10[sumKETA - zeroKETA]))
        {
            int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
            int s = n + zeroKETA;
            if (n >= activeLimit)//整数部分が長い
            {
                //これは接頭するだけ
                int upLength = n - activeLimit;
                if (upLength >= 0)
                {
                    num = num / pow10[upLength];
                    zeroKETA += upLength;
                }
            }
            sumKETA = s;
        }
        else if ((sumKETA - zeroKETA - 1 < 0) || (num < pow10[sumKETA - zeroKETA - 1]))//0が増えずに同じ数値が延長されることは無い
        {
            int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
            int s = n + zeroKETA;
            int overKETA = s - activeLimit;
            if (overKETA < 0)//欲求よりも合計が短い
            {
                overKETA = 0;
            }
            int downLength = zeroKETA - overKETA;
            if (downLength >= 1) //いつものやつ
            {
                num = num * pow10[downLength];
            }
            zeroKETA = overKETA;
            sumKETA = s;
        }

    }
    /// <summary>
    /// Mirrors plu(intGALBETIA2), but takes an intGALBETIA and subtracts it after aligning the exponents.
    /// </summary>
    public void minus(intGALBETIA p)//算数を含む（引き算）
    {
        double ps = p.num;

        int keta = p.zeroKETA - zeroKETA;
        if (keta >= 0)
        {
            ps *= pow10[keta];
        }
        else
        {
            ps /= pow10[-keta];
        }
        num -= ps;


        // This is the same range test as plu. A subtraction that drops num below 10 to the power d
        // - 1 takes the second branch and moves zeros back into num.
        if ((sumKETA - zeroKETA < 0) || (num >= pow10[sumKETA - zeroKETA]))
        {
            int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
            int s = n + zeroKETA;
            if (n >= activeLimit)//整数部分が長い
            {
                //これは接頭するだけ
                int upLength = n - activeLimit;
                if (upLength >= 0)
                {
                    num = num / pow10[upLength];
                    zeroKETA += upLength;
                }
            }
            sumKETA = s;
        }
        else if ((sumKETA - zeroKETA - 1 < 0) || (num < pow10[sumKETA - zeroKETA - 1]))//0が増えずに同じ数値が延長されることは無い
        {
            int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
            int s = n + zeroKETA;
            int overKETA = s - activeLimit;
            if (overKETA < 0)//欲求よりも合計が短い
            {
                overKETA = 0;
            }
            int downLength = zeroKETA - overKETA;
            if (downLength >= 1) //いつものやつ
            {
                num = num * pow10[downLength];
            }
            zeroKETA = overKETA;
            sumKETA = s;
        }

    }
    /// <summary>
    /// For num = 5e11, zeroKETA = 3, sumKETA = 15 and m = 0.008: num = 4e9, which is below 1e11, so
    /// n = 10, s = 13, overKETA = 1 and downLength = 2. That gives num = 4e11, zeroKETA = 1 and
    /// sumKETA = 13, and the value 4e12 is kept.
    /// </summary>
    public void kakeru(double m)//算数を含む（掛け算）
    {
        num *= m;

        if ((sumKETA - zeroKETA < 0) || (num >= pow10[sumKETA - zeroKETA]))
        {
            int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
            int s = n + zeroKETA;
            if (n >= activeLimit)//整数部分が長い
            {
                //これは接頭するだけ
                int upLength = n - activeLimit;
                if (upLength >= 0)
                {
                    num = num / pow10[upLength];
                    zeroKETA += upLength;
                }
            }
            sumKETA = s;
        }
        else if ((sumKETA - zeroKETA - 1 < 0) || (num < pow10[sumKETA - zeroKETA - 1]))//0が増えずに同じ数値が延長されることは無い
        {
            int n = num != 0 ? (int)System.Math.Log10(num) + 1 : 0;
            int s = n + zeroKETA;
            int overKETA = s - activeLimit;
            if (overKETA < 0)//欲求よりも合計が短い
            {
                overKETA = 0;
            }
            int downLength = zeroKETA - overKETA;
            if (downLength >= 1) //いつものやつ
            {
                num = num * pow10[downLength];
            }
            zeroKETA = overKETA;
            sumKETA = s;
        }
    }

    public void trace(double s)
    {
        Debug.Log(System.Math.Floor(s));
    }
    public void trace(double ss, string s)
    {
        Debug.Log(System.Math.Floor(ss) + s);
    }
    public void trace(string s)
    {
        Debug.Log(s);
    }
    /// <summary>
    /// Same as intGALBETIA.trace, but the text also shows sumKETA.
    /// </summary>
    public void trace()
    {
        string s = System.Math.Floor(num) + ("");
        for (int i = 0; i < zeroKETA; i++)
        {
            s += "0";
        }
        trace(num + " zero:" + zeroKETA + " sum:" + sumKETA + "| R:" + s);
    }
    /// <summary>
    /// Returns the text that trace logs, including sumKETA.
    /// </summary>
    public string gettrace()
    {
        string s = System.Math.Floor(num) + ("");
        for (int i = 0; i < zeroKETA; i++)
        {
            s += "0";
        }
        return num + " zero:" + zeroKETA + " sum:" + sumKETA + "| R:" + s;
    }
    public void traceR()
    {
        string s = System.Math.Floor(num) + ("");
        for (int i = 0; i < zeroKETA; i++)
        {
            s += "0";
        }
        trace(s);
    }
    /// <summary>
    /// Builds the same integer-string form as intGALBETIA.gettraceR: floored num followed by
    /// zeroKETA zeros.
    /// </summary>
    public string gettraceR()
    {
        string s = System.Math.Floor(num) + ("");
        for (int i = 0; i < zeroKETA; i++)
        {
            s += "0";
        }
        return s;
    }


}
