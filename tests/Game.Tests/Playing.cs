using System.Linq;

/// <summary>A player's habits on top of Play: sweeping the ball, and playing on until something shows.</summary>
public abstract class Playing : Play
{
  /// <summary>Sweeps the grabbed ball across the screen at height _Y and back, taking the continue when offered.</summary>
  protected static string[] Sweep(int _Y) => new[] { "move -3 " + _Y, "wait 0.02", "move 3 " + _Y, "wait 0.02", "press SaveMe" };

  /// <summary>Runs the commands again, at most _Times, until the output holds _Text; returns all of it.</summary>
  protected string Until(string _Text, int _Times, params string[] _Commands)
  {
    string all = "";
    for (int i = 0; i < _Times && !all.Contains(_Text); i++) all += Do(_Commands);
    return all;
  }

  /// <summary>Parks the ball at the right edge of the round begun and waits for its end (or continue offer).</summary>
  protected string LoseARound(string _End = "NormalGame") =>
    Do("touch 0 -1", "wait 0.05", "move 3 -1") + Until(_End, 40, "wait 0.5", "show");
}
