Ending 08
end()
