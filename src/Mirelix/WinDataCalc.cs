/*
 * Holds one win result: symbol count, free spins, payout and payout multiplier. All four are set
 * only in the constructor and exposed as read-only getters, and ToString formats every value
 * except the symbol count as text.
 */
namespace Mirelix{
public class WinDataCalc
{
    private int symbols;
    private int freeSpins;
    private int pay;
    /// <summary>
    /// The default of 1 is always overwritten by the constructor.
    /// </summary>
    private int payMult = 1;
    
    public int Pay
    {
        get { return pay; }
    }

    public int FreeSpins
    {
        get { return freeSpins; }
    }

    public int PayMult
    {
        get { return payMult; }
    }

    public int Symbols
    {
        get { return symbols; }
    }

    public WinDataCalc(int symbols, int freeSpins, int pay, int payMult)
    {
        this.symbols = symbols;
        this.freeSpins = freeSpins;
        this.pay = pay;
        this.payMult = payMult;

    }

    public override string ToString()
    {
        return "Pay: "+pay +" ; FreeSpin: "+freeSpins+" ; PayMult: "+payMult;
    }
}}
