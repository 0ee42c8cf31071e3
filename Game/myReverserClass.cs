internal class myReverserClass : System.Collections.Generic.IComparer<PetData> {
    public myReverserClass() {
    }
    /// <summary>
    /// Orders by class rank ascending, then by experience descending.
    /// </summary>
    public int Compare(PetData a, PetData b) {
        if (a.type != b.type) {
            // Types that differ but share a rank, such as "T" and any unlisted code (both -1),
            // return 0 here and never reach the experience comparison.
            return getClass(a.type).CompareTo(getClass(b.type));
        }
        // Arguments are swapped: with a.exp 50 and b.exp 20, 20.CompareTo(50) is negative, so a
        // sorts first.
        return ((int)b.exp).CompareTo((int)a.exp);
    }
    private int getClass(string type) {
        switch (type) {
        case "U":
            return 0;
        case "M":
            return 1;
        case "P":
            return 2;
        case "L":
            return 3;
        case "S":
            return 4;
        case "R":
            return 5;
        case "N":
            return 6;
        case "X":
            return 7;
        case "T":
            return -1;
        default:
            return -1;
        }
    }
}
