/*
 * Checks achievement conditions, written as Expressive expressions, against the progress of the
 * country that a recipe belongs to. GetExpressions builds one Expression for each achievement on
 * first use and keeps it, registering the custom functions open, countElements and countGroups.
 * Evaluate(recipe) builds a variable dictionary for that country and reuses it for every
 * achievement not skipped by Game.IsUnlockableAchievement. Each expression then runs
 * asynchronously. A true result is passed to AppDelegate.ApplicationProcessAchievement on the main
 * thread.
 */
using Expressive;
using Expressive.Functions;
using Expressive.Expressions;
using System;

using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Manager that process the achievements logic
/// </summary>
public class AchievementsManager
{
	/// <summary>
	/// Variable names shared by CreateVariables and the functions below; if the two sides differ,
	/// lookups miss and the functions return false or 0.
	/// </summary>
	public static readonly string KOpenedElements = "openedElements";
	public static readonly string KCountOpenedGroups = "countOpenedGroups";
	public static readonly string KCountOpenedElements = "countOpenedElements";

	/// <summary>
	/// Parse expressions for achievements
	/// </summary>
	private Dictionary<Achievement, Expression> _expressions = null;

	/// <summary>
	/// open(a, b, …) is true only when every argument, evaluated and unboxed as an int, is in the
	/// opened-id set. A missing or mistyped set gives false, and an argument that is not a boxed
	/// int makes the cast throw.
	/// </summary>
	class OpenFunction : IFunction
	{
		public IDictionary<string, object> Variables { get; set; }

		public string Name { get { return "open"; } }

		public object Evaluate(IExpression[] parameters, ExpressiveOptions options)
		{
			return Evaluate(parameters);
		}

		public object Evaluate(IExpression[] parameters)
		{
			object tolookArray;
			if (!Variables.TryGetValue(AchievementsManager.KOpenedElements, out tolookArray))
			{
				return false;
			}

			var hashSet = tolookArray as HashSet<int>;
			if (hashSet == null)
			{
				return false;
			}

			return parameters.All(t => hashSet.Contains((int)t.Evaluate(Variables)));
		}
	}

	/// <summary>
	/// countElements(code) reads the first argument as a string and returns its opened-element
	/// count. A non-string argument, a missing dictionary or an unknown code gives 0, and a call
	/// with no arguments throws on parameters[0].
	/// </summary>
	class CountElementsFunction : IFunction
	{
		public IDictionary<string, object> Variables { get; set; }

		public string Name { get { return "countElements"; } }

		public object Evaluate(IExpression[] parameters, ExpressiveOptions options)
		{
			return Evaluate(parameters);
		}

		public object Evaluate(IExpression[] parameters)
		{
			var countryCode = parameters[0].Evaluate(Variables) as string;
			if (countryCode == null)
			{
				return 0;
			}

			object toLookArray;
			if (!Variables.TryGetValue(AchievementsManager.KCountOpenedElements, out toLookArray))
			{
				return 0;
			}

			var toLook = toLookArray as Dictionary<string, int>;
			if (toLook == null)
			{
				return 0;
			}

			int resultCount;
			return toLook.TryGetValue(countryCode, out resultCount) ? resultCount : 0;
		}
	}

	/// <summary>
	/// countGroups(code) works like countElements but reads the opened-group counts.
	/// </summary>
	class CountGroupsFunction : IFunction
	{
		public IDictionary<string, object> Variables { get; set; }

		public string Name { get { return "countGroups"; } }

		public object Evaluate(IExpression[] parameters, ExpressiveOptions options)
		{
			return Evaluate(parameters);
		}

		public object Evaluate(IExpression[] parameters)
		{
			var countryCode = parameters[0].Evaluate(Variables) as string;
			if (countryCode == null)
			{
				return 0;
			}

			object toLookArray;
			if (!Variables.TryGetValue(AchievementsManager.KCountOpenedGroups, out toLookArray))
			{
				return 0;
			}

			var toLook = toLookArray as Dictionary<string, int>;
			if (toLook == null)
			{
				return 0;
			}

			int resultCount;
			return toLook.TryGetValue(countryCode, out resultCount) ? resultCount : 0;
		}
	}

	public AchievementsManager()
	{
	}

	/// <summary>
	/// Builds the expressions once and keeps them, so achievements added to Game.AchievementsSet
	/// after the first call are never evaluated. A duplicate achievement makes Dictionary.Add
	/// throw.
	/// </summary>
	public Dictionary<Achievement, Expression> GetExpressions()
	{
		if (_expressions != null)
		{
			return _expressions;
		}

		_expressions = new Dictionary<Achievement, Expression>();
		List<Achievement> achievements = Game.AchievementsSet.GetAllAchievements();
		foreach (Achievement achievement in achievements)
		{
			Expression expression = new Expression(achievement.condition);
			expression.RegisterFunction(new OpenFunction());
			expression.RegisterFunction(new CountElementsFunction());
			expression.RegisterFunction(new CountGroupsFunction());

			_expressions.Add(achievement, expression);
		}

		return _expressions;
	}

	/// <summary>
	/// Each count dictionary holds a single entry keyed by this country's code. For example,
	/// countGroups('XX') returns the group count only when 'XX' is the recipe's country code, and 0
	/// for any other code.
	/// </summary>
	static Dictionary<string, object> CreateVariables(Country country)
	{
		var variables = new Dictionary<string, object>();
		variables.Add(KOpenedElements, new HashSet<int>(Game.GetOpenedElementsByCountryId(country.id).Select(i => i.id)));
		variables.Add(KCountOpenedGroups, new Dictionary<string, int>()
		{
			{ country.CountryCode.ToStringCode(), Game.GetCountOpenedGroups(country.id) }
		});
		variables.Add(KCountOpenedElements, new Dictionary<string, int>()
		{
			{ country.CountryCode.ToStringCode(), Game.GetCountOpenedElements(country.id) }
		});

		return variables;
	}

	/// <summary>
	/// Convert.ToBoolean turns a null result into false, so only a true outcome reaches the
	/// main-thread post.
	/// </summary>
	void EvaluateExpression(Achievement achievement, Expression expression, IDictionary<string, object> variables)
	{
		expression.EvaluateAsync((message, result) =>
		{
			if (!Convert.ToBoolean(result))
			{
				return;
			}

			Jobs.Main.RunOnMainThread(() =>
			{
				AppDelegate.ApplicationProcessAchievement(achievement);
			});
		}, variables);
	}

	public void Evaluate(Recipe recipe)
	{
		var country = Game.GetCountryByRecipe(recipe);
		var variables = CreateVariables(country);

		var expressions = GetExpressions();

		// Every expression receives the same variables dictionary, built once for this call.
		foreach (KeyValuePair<Achievement, Expression> expression in expressions)
		{
			if (Game.IsUnlockableAchievement(expression.Key.id))
				continue;

			EvaluateExpression(expression.Key, expression.Value, variables);
		}
	}
}
