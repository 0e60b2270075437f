namespace Copa2002H
{
    /// <summary>Estado do jogo da Copa compartilhado entre as telas: a roleta de luzes está girando.</summary>
    public static class Copa
    {
        public static bool spining;
    }
}
