/// <summary>
/// Kill streak of the current round: kills raise it, hits on the player reset it, and
/// PlayerControl boosts the rush at 16, 50 and 100. GameControl clears it when a round starts.
/// </summary>
public class PlayerCombo {
	public static int combo;
}
