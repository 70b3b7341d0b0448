/// <summary>
/// English texts. Static fields, not consts, so Localize.GetMemberName keeps their names.
/// </summary>
public static class Messages
{
    public static string oops = "Oops!";
    public static string there_was_a_problem_connection_to_the_network = "There was a problem connecting to the network.";
    public static string rate = "Rate us";
    public static string if_you_like_this_game = "If you like this game, please rate it.";
    public static string new_record = "New record!";
    public static string best = "Best";
    public static string score = "Score";
}
