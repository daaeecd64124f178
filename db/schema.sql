-- The shop's tables, with the columns the pages read, filter or bind.
CREATE TABLE ItemCategoryLow (
    ItemCategoryLowId INT PRIMARY KEY
);

CREATE TABLE LegalEntity (
    LegalEntityId INT PRIMARY KEY,
    Name VARCHAR(100) NOT NULL
);

CREATE TABLE StockItem (
    ItemId INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(100) NOT NULL,
    Description TEXT NOT NULL,
    SellingPricePerUnit DECIMAL(10,2) NOT NULL,
    SpecialPrice DECIMAL(10,2) NULL,
    SpecialStart DATE NULL,
    SpecialEnd DATE NULL,
    LegalEntityId INT NOT NULL,
    LowCategoryId INT NOT NULL,
    HighCategoryId INT NOT NULL,
    PublishItem BOOLEAN NOT NULL,
    FOREIGN KEY (LegalEntityId) REFERENCES LegalEntity (LegalEntityId),
    FOREIGN KEY (LowCategoryId) REFERENCES ItemCategoryLow (ItemCategoryLowId)
);

CREATE TABLE Photo (
    PhotoId INT AUTO_INCREMENT PRIMARY KEY,
    ItemId INT NOT NULL,
    Filename VARCHAR(255) NOT NULL,
    Path VARCHAR(255) NOT NULL,
    FOREIGN KEY (ItemId) REFERENCES StockItem (ItemId)
);
