namespace AcessoRemoto.Cliente;

/// <summary>
/// A área de conversa do cliente. Aqui é só o controle que o <see cref="Cartao"/> reconhece para
/// lhe passar a cor de fundo; a conversa em si é do programa maior, não desta biblioteca.
/// </summary>
internal sealed class ChatView : Control
{
}
