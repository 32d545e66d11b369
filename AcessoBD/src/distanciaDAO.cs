/*
 * Lists distance bands with their fee. Whole distances show no decimals and others show two, so 5
 * reads Até 5 km and 2.5 reads Até 2.50 km.
 */
using System.Collections.Generic;
using System.Linq;
using BLL;

namespace AcessoBD
{
    public class distanciaDAO : clsNegocios
    {
        public distanciaDAO() : base("distancias", "id", "")
        {
            this.colunas = "id as ID, CONCAT('Até ', FORMAT(distancia, IF(CEIL(distancia) = distancia, 0, 2)), ' km') as 'Distância', valor as 'R$ Taxa'";
        }

        public static List<distancia> getDistancias()
        {
            return distancia.getDistancias(clsAcessoDados.executar("select * from distancias order by distancia"));
        }
    }
}
