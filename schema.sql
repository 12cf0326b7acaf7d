CREATE TABLE IF NOT EXISTS shopcategoryinfo (
    ShopCategoryID INT NOT NULL PRIMARY KEY,
    ShopCategoryDesp VARCHAR(100) NOT NULL,
    Deleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS shopcategorydata (
    ShopCategoryID INT NOT NULL,
    ShopCategoryDataID INT NOT NULL PRIMARY KEY,
    ShopCategoryData VARCHAR(100) NOT NULL,
    Ordering INT NOT NULL DEFAULT 0,
    Deleted TINYINT NOT NULL DEFAULT 0
);

INSERT IGNORE INTO shopcategoryinfo VALUES (1, 'Grocery', 0), (2, 'Stationery', 0), (3, 'Cleaning', 0);
