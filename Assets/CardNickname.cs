// The card nickname holder that SharedData keeps and hands to the card list adapter.
public class CardNickname
{
}
