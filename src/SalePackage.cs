// The packages whose purchase ends a sale: starterpack, mpcheap, ticketcheap.
public enum SalePackage { None = 0, StarterPack, CoinPack, TicketPack }
