namespace AcessoRemoto.Cliente;

/// <summary>
/// Base dos controles pintados por inteiro em OnPaint (<see cref="Botao"/>, <see cref="Pilula"/>,
/// <see cref="CartaoStatus"/>), com buffer duplo e repintura ao redimensionar.
/// </summary>
internal abstract class ControlePintado : Control
{
    protected ControlePintado()
    {
        SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
    }

    /// <summary>Um comprimento em pixels de 96 dpi, escalado para o DPI deste controle.</summary>
    protected int Px(float valor) => Tema.Px(this, valor);
}

/// <summary>Estilos do <see cref="Botao"/>: degradê azul, contorno vermelho ou contorno azul.</summary>
internal enum EstiloBotao
{
    Primario,
    Perigo,
    Secundario,
}
