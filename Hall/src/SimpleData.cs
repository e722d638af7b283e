/*
 * Two plain holders, each pairing a table id with a list of chat expression responses.
 */
using System.Collections.Generic;
using Selrevio;

public class ChatFavoritesExpressionData
{
    public int tableId;
    public List<ChatFavoritesExpressionResponseV2> ChatFavoritesExpressionResponseV2s;
}

public class ChatExpressionResponseData
{
    public int TableId;
    public List<ChatExpressionResponse> ChatExpressionResponses;
}
