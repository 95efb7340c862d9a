/*
 * On Awake, saves Germany's available recipes over and over, since saving can make more available,
 * until none remain.
 */
using UnityEngine;

public class TestOpenGermany : MonoBehaviour
{
    private void Awake()
    {
        var country = Game.GetCountryByCode(CountryCodes.Germany);
        var recepies = Game.GetAvailableRecipes(country);
        while (recepies.Count > 0)
        {
            Game.SaveRecipe(recepies.ToArray());
            recepies = Game.GetAvailableRecipes(country);
        }
    }
}
