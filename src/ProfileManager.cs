using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Up to six players in PlayerPrefs slots 0 to 5: the name under "user" + slot + "name", the id
/// under "user" + slot + "id", and the selected slot.
/// </summary>
public class ProfileManager : Singleton<ProfileManager>
{
	public const int MAX_PLAYERS = 6;
	public const string PREFS_SELECTED_PLAYER = "selectedPlayer";

	private Player GetPlayerInSlot(int slot)
	{
		string playerName = PlayerPrefs.GetString("user" + slot + "name", string.Empty);
		if (playerName == string.Empty)
		{
			return null;
		}
		return new Player(playerName, PlayerPrefs.GetString("user" + slot + "id", string.Empty));
	}

	private int GetFreeSlot()
	{
		for (int slot = 0; slot < MAX_PLAYERS; slot++)
		{
			if (GetPlayerInSlot(slot) == null)
			{
				return slot;
			}
		}
		return -1;
	}

	public bool IsProfileCreated()
	{
		return GetAllPlayers().Count > 0;
	}

	public List<Player> GetAllPlayers()
	{
		List<Player> players = new List<Player>();
		for (int slot = 0; slot < MAX_PLAYERS; slot++)
		{
			Player player = GetPlayerInSlot(slot);
			if (player != null)
			{
				players.Add(player);
			}
		}
		return players;
	}

	/// <summary>
	/// Null when no player is selected.
	/// </summary>
	public Player GetSelectedPlayer()
	{
		return GetPlayerInSlot(PlayerPrefs.GetInt(PREFS_SELECTED_PLAYER, -1));
	}

	/// <summary>
	/// While a menu is up its tablet shows the newly selected player at once.
	/// </summary>
	public void SetSelectedPlayer(Player player)
	{
		PlayerPrefs.SetInt(PREFS_SELECTED_PLAYER, GetPlayerIndex(player));
		if (FirstMenuController.INSTANCE != null)
		{
			FirstMenuController.INSTANCE.SetStatsPlayer();
		}
	}

	public void SetFirstPlayerAsSelected()
	{
		List<Player> players = GetAllPlayers();
		SetSelectedPlayer(players.Count > 0 ? players[0] : null);
	}

	/// <summary>
	/// The player's slot, found by its id; -1 for null or an unknown player.
	/// </summary>
	public int GetPlayerIndex(Player player)
	{
		if (player == null)
		{
			return -1;
		}
		for (int slot = 0; slot < MAX_PLAYERS; slot++)
		{
			Player inSlot = GetPlayerInSlot(slot);
			if (inSlot != null && inSlot.uniqeId == player.uniqeId)
			{
				return slot;
			}
		}
		return -1;
	}

	public bool IsEmptyNewPlace()
	{
		return GetFreeSlot() != -1;
	}

	public bool IsUserNamePerfect(string playerName)
	{
		return playerName != null && playerName.Trim().Length > 0;
	}

	/// <summary>
	/// The new player takes the first free slot and becomes the selected one; when online it is
	/// registered with the web service with a score of 0.
	/// </summary>
	public void AddPlayer(string playerName)
	{
		int slot = GetFreeSlot();
		if (slot == -1)
		{
			return;
		}
		Player player = new Player(playerName, System.Guid.NewGuid().ToString());
		PlayerPrefs.SetString("user" + slot + "name", player.name);
		PlayerPrefs.SetString("user" + slot + "id", player.uniqeId);
		SetSelectedPlayer(player);
		if (InternetChecker.INSTANCE.isInternetAvailable)
		{
			WebServiceManager.INSTANCE.AddUser(player.name, player.uniqeId, 0);
		}
	}

	/// <summary>
	/// Clears the player's slot and level scores, removes it from the web service when online and
	/// selects the first player left.
	/// </summary>
	public void DeletePlayer(Player player)
	{
		int slot = GetPlayerIndex(player);
		if (slot == -1)
		{
			return;
		}
		PlayerPrefs.SetString("user" + slot + "name", string.Empty);
		PlayerPrefs.SetString("user" + slot + "id", string.Empty);
		foreach (Level level in GameManager.INSTANCE.levelList)
		{
			PlayerPrefs.SetInt("user" + slot + level.name + "score", 0);
		}
		if (InternetChecker.INSTANCE.isInternetAvailable)
		{
			WebServiceManager.INSTANCE.RemoveUser(player.name, player.uniqeId);
		}
		SetFirstPlayerAsSelected();
	}
}
