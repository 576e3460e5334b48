/*
 * Empty class whose only constructor does nothing and which holds no state.
 */
using UnityEngine;
public class DTListen
{
    public DTListen()
    {
    }
}
