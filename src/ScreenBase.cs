using System.Collections.Generic;

/// <summary>
/// The rules of a Tiến Lên variant, used by the table screen.
/// </summary>
public interface ScreenBase {

	void sortByCombo ();

	bool HasCardsToCast (List<CardGame> opponentCards);

	void AutoChoice (CardGame chosenCard);

	List<CardGame> FindCardsToCast (List<CardGame> opponentCards, CardGame chosenCard);

	bool CheckCard ();

	bool CheckChat (int lastTypeAction, int typeAction);

	int GetTypeCard (List<CardGame> listCards);
}
